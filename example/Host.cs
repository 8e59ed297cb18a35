// The engine's part: it loads the scene, runs the frames, and turns typed commands into the touches,
// keys and button presses the scene would deliver. The game's logic stays in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Every recognised command delivers its input first and then steps the engine by whole frames of
/// FrameSeconds, so the game reacts to it before the next screen is printed. An unrecognised line
/// only prints Help and runs no frame.
/// </summary>
public class Host
{
	/// <summary>
	/// One frame is 1/30 s, about 0.0333 s. A wait of 1 second therefore runs 30 frames.
	/// </summary>
	public const float FrameSeconds = 1f / 30f;

	public const string Help = "commands: play, tutorial, pause, home, replay, sound, share, review, achievements, leaderboard,"
		+ " exit-yes, exit-no, cross-link, tap R C, drag R C R C ..., key NAME, gui LABEL, wait SECONDS";

	public readonly Scene scene;

	public Host()
	{
		// Scene's constructor builds every object and loads the scene. The frame after it makes
		// the first printed screen show the state after one frame of updates.
		scene = new Scene();
		Engine.Frame(FrameSeconds);
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public bool Run(string line)
	{
		// Empty pieces are dropped, so "tap  2   3" gives three words. A blank line gives none,
		// matches no case and prints Help.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var s = scene;
		// These buttons sit on both the home and the game-over panels. A press counts if either
		// panel is active.
		var menus = new[] { s.Home, s.GameOver };
		var exits = new[] { s.GameExit, s.CrossExit };
		switch (w.Length == 0 ? "" : w[0])
		{
			case "play": Button(new[] { s.Home }, () => s.icons.OnGamePlay(s.mainGame)); break;
			case "tutorial": Button(new[] { s.TutorialPanel }, s.tutorial.OnTutorialTouch); break;
			case "pause": Button(new[] { s.InGame }, s.icons.OnGamePause); break;
			case "home": Button(new[] { s.GameOver }, s.icons.OnHome); break;
			case "replay": Button(new[] { s.GameOver }, () => s.icons.OnReplayGame(s.mainGame)); break;
			case "sound": Button(menus, s.icons.OnSoundChage); break;
			case "share": Button(menus, s.icons.OnShare); break;
			case "review": Button(menus, s.icons.OnReview); break;
			case "achievements": Button(menus, s.icons.OnShowAchievement); break;
			case "leaderboard": Button(menus, s.icons.OnShowLeaderboard); break;
			case "exit-yes": Button(exits, s.icons.OnGameExit_Yes); break;
			case "exit-no": Button(exits, s.icons.OnGameExit_No); break;
			case "cross-link": Button(new[] { s.CrossExit }, s.icons.OnCrossExit_Link); break;
			// When a guard fails, matching goes on to default, so "tap 2" or a cell off the board
			// prints Help instead of tapping.
			case "tap" when w.Length == 3 && Cells(w, out var cell):
				// A hidden box, or one whose collider is off, gives null. Then nothing is pressed
				// and only the frame runs.
				var box = Reach(cell[0]);
				if (box != null)
				{
					box.OnPressBox();
					box.TouchSound.OnClick();
				}
				Engine.Frame(FrameSeconds);
				break;
			// Cells needs complete pairs. "drag 1 2" is a press and release on one box, while
			// "drag 1 2 1" prints Help.
			case "drag" when w.Length >= 3 && Cells(w, out var cells): Drag(cells); break;
			// Enum.TryParse is case-sensitive here and also accepts a number. "key Escape" and
			// "key 0" both press Escape, but "key escape" prints Help.
			case "key" when w.Length == 2 && Enum.TryParse<KeyCode>(w[1], out var key):
				Input.PressKey(key);
				Engine.Frame(FrameSeconds);
				break;
			// The label is rejoined with single spaces, so it must match the GUI button's text
			// with its spaces collapsed.
			case "gui" when w.Length >= 2:
				GUI.Click(string.Join(" ", w.Skip(1)));
				Engine.Frame(FrameSeconds);
				break;
			// InvariantCulture makes "0.5" parse the same under every locale. The frame count is
			// rounded: 0.01 s gives 0.3, which rounds to 0, so no frames run, and a negative time
			// runs none either.
			case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
				for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0; i--) Engine.Frame(FrameSeconds);
				break;
			default: Console.WriteLine(Help); break;
		}
		// This turns false once any code has called Application.Quit, whether in the press or in a
		// frame.
		return !Application.quitRequested;
	}

	void Button(GameObject[] panels, Action press)
	{
		// This imitates that a button under an inactive panel can't be clicked. The frame still
		// runs, so time passes even for a refused press.
		if (panels.Any(p => p.activeInHierarchy)) press();
		else Console.WriteLine("that button is not on the screen");
		Engine.Frame(FrameSeconds);
	}

	/// <summary>
	/// Words are read from index 1 in row/column pairs, and any non-number or off-board value fails
	/// the whole command. For example, "drag 1 2 1 3" gives (1,2),(1,3) with 5 words, so the result
	/// is true. "drag 1 2 1" adds (1,2) but has 4 words, so the result is false.
	/// </summary>
	static bool Cells(string[] w, out List<(int row, int col)> cells)
	{
		cells = new List<(int, int)>();
		for (int i = 1; i + 1 < w.Length; i += 2)
		{
			if (!int.TryParse(w[i], out var r) || !int.TryParse(w[i + 1], out var c)) return false;
			if (r < 0 || r >= Defines.TilteCount_Row || c < 0 || c >= Defines.TilteCount_Col) return false;
			cells.Add((r, c));
		}
		return w.Length % 2 == 1;
	}

	/// <summary>The box a touch on this cell reaches, as NGUI's event camera would: visible, with its collider on.</summary>
	TouchBox Reach((int row, int col) cell)
	{
		var box = GameManager.arrayGameBoxInfo[cell.row, cell.col].touchBox;
		// A touch reaches the box only when its image alpha is above 0 and its collider is on.
		// Either one alone blocks it.
		if (box.BoxImage.color.a > 0f && box.BoxImage.collider.enabled) return box;
		Console.WriteLine("nothing to touch at " + cell.row + " " + cell.col);
		return null;
	}

	/// <summary>Press on the first box, the pointer passing over each next one, release on the first.</summary>
	void Drag(List<(int row, int col)> cells)
	{
		// If the first cell can't be reached, the drag is dropped after one frame. Later
		// unreachable cells are only skipped, and the drag goes on.
		var first = Reach(cells[0]);
		if (first == null)
		{
			Engine.Frame(FrameSeconds);
			return;
		}
		// The pointer is moved before each drag call, so it stands over the box whose handler runs
		// in that frame.
		Point(first);
		first.OnStartDragBox();
		Engine.Frame(FrameSeconds);
		foreach (var cell in cells.Skip(1))
		{
			var box = Reach(cell);
			if (box == null) continue;
			Point(box);
			box.OnDragBox();
			Engine.Frame(FrameSeconds);
		}
		first.OnEndDragBox();
		Engine.Frame(FrameSeconds);
	}

	void Point(TouchBox box)
	{
		// The box image's world position is turned into screen pixels through the main camera.
		Input.mousePosition = scene.mainCamera.WorldToScreenPoint(box.BoxImage.transform.position);
	}

	/// <summary>The screen as plain text: panels, labels, sprite names and the board.</summary>
	public string Screen()
	{
		var s = scene;
		var sb = new StringBuilder();
		var shown = new[] { s.Home, s.InGame, s.GameOver, s.GameExit, s.CrossExit, s.TutorialPanel }.Where(p => p.activeInHierarchy);
		sb.AppendLine("panels: " + string.Join(", ", shown.Select(p => p.name)));
		var m = s.mainGame;
		sb.AppendLine("score: " + m.CurrentScoreLabel.text + " | time: " + m.TimeLabel.text + " | " + m.ComboLabel.text);
		sb.AppendLine("home: " + m.HomeBestScoreLable.text + " | game over: " + m.GameOverCurrentScoreLable.text + ", " + m.GameOverBestScoreLable.text);
		// Blank lines in the info text become " | ", so it stays on one line.
		sb.AppendLine("info: " + s.infoLabel.text.Replace("\n\n", " | "));
		sb.AppendLine("combo image: " + s.comboSprite.spriteName + " | tutorial: " + s.tutorial.Image.spriteName
			+ " | cross exit: " + s.crossExitBG.spriteName + " | sound: " + s.homeSound.spriteName + ", " + s.gameOverSound.spriteName);
		for (int row = 0; row < Defines.TilteCount_Row; row++)
		{
			for (int col = 0; col < Defines.TilteCount_Col; col++)
			{
				var spr = GameManager.arrayGameBoxInfo[row, col].spr;
				// Each cell is padded to 20 characters, and a sprite with alpha 0 shows ".".
				// PadRight never cuts, so a name longer than 20 shifts the rest of that row.
				sb.Append((spr.color.a > 0f ? spr.spriteName : ".").PadRight(20));
			}
			sb.AppendLine();
		}
		return sb.ToString();
	}
}
