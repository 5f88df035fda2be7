// Stand-in for the game's server (game-server.example), which cannot be had: a small HTTP server on this
// machine's loopback that speaks RequestServer's protocol. A request's form field `reqdata` holds JSON
// encrypted with Rijndael (256-bit blocks, CBC, PKCS7) under the key and IV that RequestServer holds, and
// so does the answer. It answers the coupon endpoint from its coupon table (code, item type, count; each
// code usable once: the codes used are kept in a file) and refuses every purchase receipt, as billing is
// unpaid here. Settings: INFINITE_TRAIN_SERVER (host:port, as the game's), INFINITE_TRAIN_SERVER_DATA
// (the folder of the used codes), and the coupon table's path as the first argument.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;

public class GameServer
{
	// The key and IV that the game's RequestServer holds.
	private const string KEY = "REPLACE_WITH_KEY";
	private const string IV = "REPLACE_WITH_THIRTY_TWO_CHAR_IV_";

	private readonly HttpListener _listener = new HttpListener();
	private readonly Dictionary<string, int[]> _coupons = new Dictionary<string, int[]>();
	private readonly string _usedFile;

	public GameServer(string address, string couponTable, string dataFolder)
	{
		foreach (string line in File.ReadAllLines(couponTable)) {
			string[] cells = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (cells.Length == 3 && !line.StartsWith("#")) _coupons[cells[0]] = new[] { int.Parse(cells[1]), int.Parse(cells[2]) };
		}
		Directory.CreateDirectory(dataFolder);
		_usedFile = Path.Combine(dataFolder, "used-coupons.txt");
		_listener.Prefixes.Add("http://" + address + "/");
	}

	public static int Main(string[] args)
	{
		string address = Environment.GetEnvironmentVariable("INFINITE_TRAIN_SERVER");
		if (string.IsNullOrEmpty(address)) address = "localhost:8380";
		string data = Environment.GetEnvironmentVariable("INFINITE_TRAIN_SERVER_DATA");
		if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".infinite-train-server");
		string table = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "coupons.txt");
		GameServer server = new GameServer(address, table, data);
		server.start();
		Console.WriteLine("game server on http://" + address + "/ (coupons: " + table + ")");
		while (true) server.answer(server._listener.GetContext());
	}

	public void start() { _listener.Start(); }
	public void stop() { _listener.Close(); }

	// Answers requests in the background until stopped (the tests run it so).
	public void serveInBackground()
	{
		start();
		System.Threading.Thread thread = new System.Threading.Thread(() => {
			try {
				while (true) answer(_listener.GetContext());
			} catch (HttpListenerException) {
			} catch (ObjectDisposedException) {
			}
		});
		thread.IsBackground = true;
		thread.Start();
	}

	private void answer(HttpListenerContext context)
	{
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		string reqdata = HttpUtility.ParseQueryString(body)["reqdata"] ?? "";
		JObject reply;
		string path = context.Request.Url.AbsolutePath;
		if (path == "/promotion/coupon.php") reply = coupon(JObject.Parse(decrypt(reqdata)));
		else if (path == "/verification/verification_android.php") reply = new JObject(new JProperty("error", 1));
		else {
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}
		Console.WriteLine(path + " " + reply.ToString(Newtonsoft.Json.Formatting.None));
		byte[] answer = Encoding.UTF8.GetBytes(encrypt(reply.ToString(Newtonsoft.Json.Formatting.None)));
		context.Response.OutputStream.Write(answer, 0, answer.Length);
		context.Response.Close();
	}

	// error -1: granted; 2: already used; 1: no such code.
	private JObject coupon(JObject request)
	{
		string code = (string)request["coupon"];
		int[] item;
		if (code == null || !_coupons.TryGetValue(code, out item)) return new JObject(new JProperty("error", 1));
		lock (this) {
			List<string> used = File.Exists(_usedFile) ? new List<string>(File.ReadAllLines(_usedFile)) : new List<string>();
			if (used.Contains(code)) return new JObject(new JProperty("error", 2));
			File.AppendAllText(_usedFile, code + Environment.NewLine);
		}
		return new JObject(new JProperty("error", -1), new JProperty("itemtype", item[0]), new JProperty("itemcount", item[1]), new JProperty("itemdata", ""));
	}

	private static RijndaelManaged cipher()
	{
		RijndaelManaged rijndael = new RijndaelManaged();
		rijndael.Padding = PaddingMode.PKCS7;
		rijndael.Mode = CipherMode.CBC;
		rijndael.BlockSize = 256;
		rijndael.Key = Encoding.UTF8.GetBytes(KEY);
		rijndael.IV = Encoding.UTF8.GetBytes(IV);
		return rijndael;
	}

	private static string encrypt(string text)
	{
		using (RijndaelManaged rijndael = cipher()) {
			byte[] plain = Encoding.UTF8.GetBytes(text);
			return Convert.ToBase64String(rijndael.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
		}
	}

	private static string decrypt(string text)
	{
		using (RijndaelManaged rijndael = cipher()) {
			byte[] encrypted = Convert.FromBase64String(text);
			return Encoding.UTF8.GetString(rijndael.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length));
		}
	}
}
