using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// The game's static state is shared, so no two tests run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the game for one test: its own save folder, the engine and the game's statics
/// started over, the scene of example/ loaded, and what the game prints kept.
/// </summary>
public sealed class Game : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly bool ownFolder;
	public readonly string folder;
	public readonly Host host;

	public Game(string saveFolder = null)
	{
		ownFolder = saveFolder == null;
		folder = saveFolder ?? Directory.CreateTempSubdirectory("save").FullName;
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		Engine.Reset();
		StartStaticsOver();
		Console.SetOut(log);
		host = new Host();
	}

	/// <summary>The game's statics as a new process has them.</summary>
	static void StartStaticsOver()
	{
		GameManager.DragInfo = new GameManager.tagDragInfo();
		GameManager.bGameOver = true;
		GameManager.bScaleEventCreate = GameManager.bChordCreate = false;
		GameManager.nTouchScore = GameManager.nBoxCount = GameManager.nGamePlayCount = 0;
		GameManager.listShuffleIndex = new List<GameManager.tagPointIndex>();
		GameManager.eventScaleInfo = new GameManager.tagEventCommendInfo();
		GameManager.eventChordInfo = new GameManager.tagEventCommendInfo();
		GameManager.eCurrentEventState = Defines.EventType.NON;
		Defines.isEventType = Defines.EventType.NON;
		Defines.bOnExit = false;
		Defines.strBundleIdentifier = "com.GalnoTia.MaldivesFighter";
	}

	public Scene scene { get { return host.scene; } }

	/// <summary>Runs the commands; answers what the game printed meanwhile.</summary>
	public string Do(params string[] commands) { return Capture(() => { foreach (var c in commands) host.Run(c); }); }

	public string Capture(Action act)
	{
		int start = log.GetStringBuilder().Length;
		act();
		return log.GetStringBuilder().ToString(start, log.GetStringBuilder().Length - start);
	}

	public string Screen() { return host.Screen(); }

	public string Panels() { return Screen().Split('\n')[0]; }

	/// <summary>Starts a round from the home screen, through the tutorial; quiet stops the timed spawning.</summary>
	public void StartRound(bool quiet = true)
	{
		Do("play", "tutorial", "tutorial", "tutorial", "play");
		if (!quiet) return;
		foreach (var stage in StageData.instance.arrStage)
			for (int lv = 0; lv < stage.arrCreateBoxTime.Length; lv++) stage.arrCreateBoxTime[lv] = 1e6f;
	}

	public static TouchBox Box((int row, int col) cell) { return GameManager.arrayGameBoxInfo[cell.row, cell.col].touchBox; }

	public static string Sprite((int row, int col) cell) { return Box(cell).BoxImage.spriteName; }

	public static bool Visible((int row, int col) cell) { return Box(cell).BoxImage.color.a > 0f; }

	public static List<(int row, int col)> Cells(string spritePrefix)
	{
		var cells = new List<(int, int)>();
		for (int r = 0; r < Defines.TilteCount_Row; r++)
			for (int c = 0; c < Defines.TilteCount_Col; c++)
				if (Visible((r, c)) && Box((r, c)).BoxImage.collider.enabled && Sprite((r, c)).StartsWith(spritePrefix)) cells.Add((r, c));
		return cells;
	}

	public static (int row, int col) Cell(string sprite) { return Cells(sprite).Single(c => Sprite(c) == sprite); }

	public static bool Adjacent((int row, int col) a, (int row, int col) b)
	{
		return Math.Abs(a.row - b.row) + Math.Abs(a.col - b.col) == 1;
	}

	public string Tap((int row, int col) cell, int times = 1)
	{
		return Do(Enumerable.Repeat("tap " + cell.row + " " + cell.col, times).ToArray());
	}

	/// <summary>The plain box with the highest number.</summary>
	public (int row, int col) Plain() { return Cells("InGame_DefBox_").OrderByDescending(c => Box(c).GetTouchCount()).First(); }

	/// <summary>Two plain boxes that meet the test; more boxes are placed until two do.</summary>
	public ((int row, int col) a, (int row, int col) b) Find(Func<(int, int), (int, int), bool> test)
	{
		for (int tries = 0; ; tries++)
		{
			var plain = Cells("InGame_DefBox_");
			var pair = plain.SelectMany(a => plain.Where(b => b.CompareTo(a) > 0 && test(a, b)).Select(b => (a, b))).FirstOrDefault();
			if (pair != default) return pair;
			if (tries > 5) throw new InvalidOperationException("no such pair on the board");
			Do("key Alpha1");
		}
	}

	/// <summary>Two plain boxes that meet the test, tapped down to the same number.</summary>
	public ((int row, int col) a, (int row, int col) b) Pair(Func<(int, int), (int, int), bool> test)
	{
		var pair = Find(test);
		var (hi, lo) = Box(pair.a).GetTouchCount() >= Box(pair.b).GetTouchCount() ? pair : (pair.b, pair.a);
		Tap(hi, Box(hi).GetTouchCount() - Box(lo).GetTouchCount());
		return pair;
	}

	public static string Drag(params (int row, int col)[] cells)
	{
		return "drag " + string.Join(" ", cells.Select(c => c.row + " " + c.col));
	}

	public void Dispose()
	{
		Console.SetOut(console);
		if (ownFolder) Directory.Delete(folder, true);
	}
}
