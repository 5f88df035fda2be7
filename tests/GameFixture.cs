using System;
using System.IO;
using StandIn;
using Xunit;

// The engine and the game's singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty saved-data folder and an empty scene.
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		dataPath = Path.Combine(Path.GetTempPath(), "infinite-train-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("INFINITE_TRAIN_DATA", dataPath);
		Engine.reset();
	}

	public void Dispose()
	{
		Engine.reset();
		Directory.Delete(dataPath, true);
	}
}
