using System.Collections.Generic;
using System.Reflection;
using StandIn;
using UnityEngine;

// A player who sees the rail: before each corner it taps the turn button (button control) or swipes
// toward the next block (slide control), through MainGame's own handlers and touch input.
public static class Player
{
	private static object field(MainGame game, string name)
	{
		// Reads MainGame's private fields by name. A renamed field makes GetField give null, and
		// this throws.
		return typeof(MainGame).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
	}

	private static GameData.HERO_WAY wayOf(GameData.BLOCK_WAY blockWay)
	{
		// Anything other than LEFT or RIGHT counts as UP.
		return blockWay == GameData.BLOCK_WAY.LEFT ? GameData.HERO_WAY.LEFT : blockWay == GameData.BLOCK_WAY.RIGHT ? GameData.HERO_WAY.RIGHT : GameData.HERO_WAY.UP;
	}

	// The way the train must take on the block `ahead` (1: the next), when it is not the way it goes.
	public static GameData.HERO_WAY? nextTurn(MainGame game, int ahead = 1)
	{
		int heroIndex = (int)field(game, "_heroIndex");
		List<GameData.BLOCK_WAY> track = (List<GameData.BLOCK_WAY>)field(game, "_blockWayList");
		GameData.HERO_WAY heading = (GameData.HERO_WAY)field(game, "_heroWay");
		// Past the end of the known track there is nothing to turn to.
		if (heroIndex + ahead >= track.Count) return null;
		GameData.HERO_WAY next = wayOf(track[heroIndex + ahead]);
		return next == heading ? (GameData.HERO_WAY?)null : next;
	}

	// The train waits for the player (after a revive, in the tutorial): the way it must be sent.
	public static GameData.HERO_WAY? awaited(MainGame game)
	{
		// Only while no run is going and the game is not paused.
		if (GameData.getInstance().isStartGame || GameData.getInstance().isPause) return null;
		if (!(bool)field(game, "_isReviveTrain") && !(bool)field(game, "_isShowTutorial")) return null;
		return wayOf((GameData.BLOCK_WAY)field(game, "_reviveBlockWay"));
	}

	public static void turn(MainGame game, GameData.HERO_WAY way)
	{
		if (GameData.getInstance().playData.controlType == GameData.CONTROL_TYPE.SLIDE) {
			swipe(way == GameData.HERO_WAY.UP ? new Vector2(0, 150) : way == GameData.HERO_WAY.LEFT ? new Vector2(-150, 0) : new Vector2(150, 0));
			return;
		}
		GameData.HERO_WAY heading = (GameData.HERO_WAY)field(game, "_heroWay");
		// The button turns relative to the heading. Heading up, right means right. Heading left,
		// the way back up is a right turn. Heading right, it is a left turn.
		bool right = heading == GameData.HERO_WAY.UP ? way == GameData.HERO_WAY.RIGHT : heading == GameData.HERO_WAY.LEFT;
		if (right) game.onRightButton();
		else game.onLeftButton();
	}

	public static void swipe(Vector2 move)
	{
		// A 150-pixel swipe from (300, 300), one frame per touch phase.
		Vector2 from = new Vector2(300, 300);
		Input.setTouch(0, from, TouchPhase.Began);
		Engine.step(1f / 60f);
		Vector2 to = new Vector2(from.x + move.x, from.y + move.y);
		Input.setTouch(0, to, TouchPhase.Moved);
		Engine.step(1f / 60f);
		Input.setTouch(0, to, TouchPhase.Ended);
		Engine.step(1f / 60f);
	}

	// Runs the game for the given time, turning at every corner while `turning`.
	public static void drive(MainGame game, float seconds, bool turning = true)
	{
		// 60 frames per game second, so 0.5 s is about 30 frames.
		for (float t = 0; t < seconds; t += 1f / 60f) {
			GameData data = GameData.getInstance();
			if (turning && data.isStartGame && !data.isPause) {
				GameData.HERO_WAY? way = nextTurn(game);
				if (way != null) turn(game, way.Value);
			} else if (turning && awaited(game) != null) {
				turn(game, awaited(game).Value);
			}
			Engine.step(1f / 60f);
		}
	}
}
