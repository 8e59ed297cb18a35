/*
 * End-to-end tests of a round, each run on a fresh Game. They drive the game with host commands
 * such as play, tap, drag, wait, key and pause. Results are read from screen text, from printed
 * lines such as Sound:, Ad: and OpenURL:, from GameManager statics and from values saved through
 * ES2. Debug keys shortcut play: Alpha1 adds plain boxes, Alpha4 adds bombs, Alpha5 ends the round
 * and Q adds score. The GameOver panel appears only about 1.6 s after bGameOver is set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void TutorialThenPlay()
	{
		using var g = new Game();
		Assert.Equal("panels: Home, InGame", g.Panels().Trim());
		g.Do("play");
		Assert.Contains("Tutorial", g.Panels());
		Assert.True(GameManager.bGameOver);
		// The first two tutorial presses page through to turo_3. The third closes the tutorial and
		// saves UserTutorial as true.
		g.Do("tutorial", "tutorial");
		Assert.Contains("tutorial: turo_3", g.Screen());
		g.Do("tutorial");
		Assert.DoesNotContain("Tutorial", g.Panels());
		Assert.True(ES2.Load<bool>("UserTutorial"));

		g.Do("play");
		Assert.Equal("panels: InGame", g.Panels().Trim());
		Assert.False(GameManager.bGameOver);
		Assert.True(g.scene.mainGame.LineEffect.enabled);
		// A new round always starts with 10 plain boxes.
		Assert.Equal(10, Game.Cells("InGame_DefBox_").Count);
		Assert.Contains("that button is not on the screen", g.Do("tutorial"));
	}

	[Fact]
	public void TapCountsABoxDownToZero()
	{
		using var g = new Game();
		g.StartRound();
		// Picks the highest number, so the assertion below can require at least two taps before
		// the box empties.
		var cell = Game.Cells("InGame_DefBox_").OrderByDescending(c => Game.Box(c).GetTouchCount()).First();
		int n = Game.Box(cell).GetTouchCount();
		Assert.True(n > 1);

		// The sound name carries the number the box showed before the tap, and each tap adds 1 to
		// the score.
		Assert.Contains("Sound: Touch_" + n, g.Tap(cell));
		Assert.Equal("InGame_DefBox_" + (n - 1), Game.Sprite(cell));
		Assert.Contains("score: 1 |", g.Screen());

		// After n taps in total the number reaches 0. The collider is switched off at once, so a
		// further tap finds nothing, while the fade needs the wait.
		g.Tap(cell, n - 1);
		Assert.False(Game.Box(cell).BoxImage.collider.enabled);
		Assert.Contains("nothing to touch at", g.Tap(cell));
		g.Do("wait 0.3");
		Assert.False(Game.Visible(cell));
		Assert.Contains("score: " + n + " |", g.Screen());
		// A cleared cell goes back into listShuffleIndex as free space for new boxes.
		Assert.Contains(cell, GameManager.listShuffleIndex.Select(i => (i.nRow, i.nCol)));
	}

	[Fact]
	public void DragChainClearsAndScoresACombo()
	{
		using var g = new Game();
		g.StartRound();
		// Pair taps the higher of two adjacent plain boxes down to the lower number, so the drag
		// can join them.
		var (a, b) = g.Pair(Game.Adjacent);
		int score = GameManager.nTouchScore;

		var log = g.Do(Game.Drag(a, b), "wait 0.1");
		Assert.False(Game.Visible(a));
		Assert.False(Game.Visible(b));
		// Each box in the chain scores 1, so a chain of two adds 2 and counts as combo 1.
		Assert.Equal(score + 2, GameManager.nTouchScore);
		Assert.Contains("COMBO : 1", g.Screen());
		Assert.Contains("combo image: Combo_Count_1", g.Screen());
		Assert.Contains("Sound: Combo_1", log);
		Assert.Equal("X1", Game.Box(b).boxScore.GetLabel().text);

		// Any plain tap ends the combo and resets it to 0.
		g.Tap(g.Plain());
		Assert.Contains("COMBO : 0", g.Screen());
	}

	[Fact]
	public void DragJoinsOnlyNeighboursOfTheSameNumber()
	{
		using var g = new Game();
		g.StartRound();
		var (a, b) = g.Pair((x, y) => !Game.Adjacent(x, y));
		// The combo is preset to 3 so the final assertion shows that rejected drags leave it
		// untouched. White shows that box a was not left highlighted.
		GameManager.DragInfo.nComboCount = 3;
		int score = GameManager.nTouchScore;
		g.Do(Game.Drag(a, b));
		Assert.True(Game.Visible(a) && Game.Visible(b));
		Assert.Equal(score, GameManager.nTouchScore);
		Assert.Equal(Color.white, Game.Box(a).BoxImage.color);

		// Find adds boxes with Alpha1 until some adjacent pair shows different numbers.
		var (c, d) = g.Find((x, y) => Game.Adjacent(x, y) && Game.Box(x).GetTouchCount() != Game.Box(y).GetTouchCount());
		g.Do(Game.Drag(c, d));
		Assert.True(Game.Visible(c) && Game.Visible(d));
		Assert.Equal(score, GameManager.nTouchScore);
		Assert.Equal(3, GameManager.DragInfo.nComboCount);
	}

	[Fact]
	public void BombCountsDownAndGoesAndEndsTheRoundWhenTouched()
	{
		using var g = new Game();
		g.StartRound();
		g.Do("key Alpha4");
		var bombs = Game.Cells("InGame_BoombBox_3");
		Assert.Equal(2, bombs.Count);
		// Bombs start at 3 and count down about once a second; the waits leave a small margin past
		// each tick.
		g.Do("wait 1.1");
		Assert.All(bombs, c => Assert.Equal("InGame_BoombBox_2", Game.Sprite(c)));
		g.Do("wait 1.05");
		Assert.All(bombs, c => Assert.Equal("InGame_BoombBox_1", Game.Sprite(c)));
		g.Do("wait 1.05");
		Assert.DoesNotContain(bombs, Game.Visible);
		// A bomb that runs out just disappears; only touching one ends the round.
		Assert.False(GameManager.bGameOver);

		g.Do("key Alpha4");
		var log = g.Tap(Game.Cells("InGame_BoombBox_").First());
		Assert.True(GameManager.bGameOver);
		Assert.Contains("Sound: Boomb", log);
		g.Do("wait 1.6");
		Assert.Contains("GameOver", g.Panels());
	}

	[Fact]
	public void FullBoardEndsTheRound()
	{
		using var g = new Game();
		// Timed spawning stays on here, and one tap makes the score 1 so the saved best score can
		// be checked.
		g.StartRound(quiet: false);
		g.Tap(g.Plain());
		// Up to 900 waits of 0.1 s, so at most 90 s of game time is allowed to fill the board.
		for (int i = 0; i < 900 && !GameManager.bGameOver; i++) g.Do("wait 0.1");
		Assert.True(GameManager.bGameOver);
		// Right after game over the camera shakes and the panel is still held back.
		Assert.DoesNotContain("GameOver", g.Panels());
		Assert.True(g.scene.camShake.shake > 0f);

		var log = g.Do("wait 1.6");
		Assert.Contains("GameOver", g.Panels());
		Assert.Contains("Post Success", log);
		Assert.Equal(1, ES2.Load<int>("UserBestScore"));
		Assert.Contains("game over: score : 1, best score : 1", g.Screen());
		// Index i maps to row i / 6, column i % 6, covering all 24 cells.
		Assert.Equal(10, Enumerable.Range(0, 24).Count(i => Game.Visible((i / 6, i % 6))));
		Assert.Contains("LEADERBOARD_SCORE_ID: 1", g.Do("leaderboard"));
	}

	[Fact]
	public void LevelAndStageGoUp()
	{
		using var g = new Game();
		g.StartRound();
		// Setting the box count directly jumps past the thresholds; the stage and level change
		// only show after the next tap.
		GameManager.nBoxCount = 50;
		g.Tap(g.Plain());
		Assert.Contains("Stage : 1 | Lv : 2 |", g.Screen());

		GameManager.nBoxCount = 150;
		g.Tap(g.Plain());
		g.Tap(g.Plain());
		Assert.Contains("Stage : 2 | Lv : 1 |", g.Screen());
		Assert.Contains("Boomb : 30%", g.Screen());
		// Stage 2's pool holds 30 bombs, matching the 30% on screen.
		Assert.Equal(30, StageData.instance.listCreateBoxTypePercent.Count(t => t == Defines.EventType.BOOMB));

		GameManager.nBoxCount = 600;
		for (int i = 0; i < 10; i++) g.Tap(g.Plain());
		Assert.True(StageData.instance.bFinalState);
		Assert.Contains("Stage : 4 | Lv : 3 |", g.Screen());
	}

	[Fact]
	public void ExitDialogFreezesTimeAndLinksAcross()
	{
		using var g = new Game();
		g.StartRound();
		// Pausing sets timeScale to 0 and opens one of two exit panels. The clock label stays the
		// same through a 2 s wait, and a second pause restores timeScale to 1.
		g.Do("wait 1", "pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Matches("GameExit|CrossExit", g.Panels());
		var clock = g.scene.mainGame.TimeLabel.text;
		g.Do("wait 2");
		Assert.Equal(clock, g.scene.mainGame.TimeLabel.text);
		g.Do("pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotMatch("GameExit|CrossExit", g.Panels());

		// Which exit panel opens varies, so Escape is pressed up to 40 times, each other panel
		// closed with exit-no, until the cross-promotion panel appears.
		for (int i = 0; i < 40; i++)
		{
			g.Do("key Escape");
			if (g.Panels().Contains("CrossExit")) break;
			g.Do("exit-no");
		}
		Assert.Contains("CrossExit", g.Panels());
		// The store link opened depends on which background sprite the panel shows.
		var app = g.scene.crossExitBG.spriteName == "CrossExit_1" ? "com.GalnoTia.MaldivesFighter" : "com.SelriMex.PilotExtreme";
		Assert.Contains("OpenURL: market://details?id=" + app, g.Do("cross-link"));
		g.Do("exit-no");
		Assert.Equal(1f, Time.timeScale);
		// Closing the dialog with exit-no clears bOnExit and resumes time.
		Assert.False(Defines.bOnExit);
		Assert.Equal("panels: InGame", g.Panels().Trim());

		g.Do("pause");
		Assert.False(g.host.Run("exit-yes"));
	}

	[Fact]
	public void HomeAndReplay()
	{
		using var g = new Game();
		g.StartRound();
		g.Tap(g.Plain());
		g.Do("key Alpha5", "wait 1.6");
		Assert.Contains("GameOver", g.Panels());
		// Replay resets the score and lays out a new board of 10 plain boxes.
		g.Do("replay");
		Assert.Equal("panels: InGame", g.Panels().Trim());
		Assert.False(GameManager.bGameOver);
		Assert.Contains("score: 0 |", g.Screen());
		Assert.Equal(10, Game.Cells("InGame_DefBox_").Count);

		g.Do("key Alpha5", "wait 1.6", "home");
		Assert.Equal("panels: Home, InGame", g.Panels().Trim());
		// The best score of 1 comes from the single tap in the first round.
		Assert.Contains("Best Score : 1", g.Screen());
		g.Do("play");
		Assert.False(GameManager.bGameOver);
	}

	[Fact]
	public void SoundOffAndOn()
	{
		using var g = new Game();
		g.Do("sound");
		Assert.Contains("sound: Icon_Sound_Off, Icon_Sound_Off", g.Screen());
		Assert.False(ES2.Load<bool>("UserSoundOn"));
		// Turning sound off disables the touch sound on every box and saves the setting. Later
		// taps and game over then print no Sound: lines.
		Assert.All(GameManager.arrayGameBoxInfo.Cast<GameManager.tagBoxInfo>(), b => Assert.False(b.touchBox.TouchSound.enabled));
		g.StartRound();
		Assert.DoesNotContain("Sound:", g.Tap(g.Plain()));

		Assert.DoesNotContain("Sound: Boomb", g.Do("key Alpha5", "wait 1.6"));
		g.Do("sound");
		Assert.Contains("sound: Icon_Sound_On, Icon_Sound_On", g.Screen());
		Assert.True(ES2.Load<bool>("UserSoundOn"));
		Assert.All(GameManager.arrayGameBoxInfo.Cast<GameManager.tagBoxInfo>(), b => Assert.True(b.touchBox.TouchSound.enabled));
	}

	[Fact]
	public void ShareReviewLeaderboardAchievements()
	{
		using var g = new Game();
		Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.ShareText(https://play.google.com/store/apps/details?id=com.GalnoTia.TouchBox)", g.Do("share"));
		Assert.Contains("OpenURL: market://details?id=com.GalnoTia.TouchBox", g.Do("review"));
		g.StartRound();
		// Each Q adds 50 (0 to 50 in DebugKeys), so two presses make 100. That reaches the
		// 100-point achievement but not the 200 one.
		g.Do("key Q", "key Q", "key Alpha5", "wait 1.6");
		Assert.Contains("LEADERBOARD_SCORE_ID: 100", g.Do("leaderboard"));
		var achievements = g.Do("achievements");
		Assert.Contains("ACHIEVEMENT_SCORE_100_ID: 100%", achievements);
		Assert.DoesNotContain("ACHIEVEMENT_SCORE_200_ID", achievements);
	}

	[Fact]
	public void AdAfterEnoughRounds()
	{
		using var g = new Game();
		g.StartRound();
		string log = "";
		int rounds = 0;
		// Rounds are ended and replayed until an ad line is printed; it must come between the 4th
		// and 6th round.
		while (!log.Contains("Ad: ") && rounds < 6)
		{
			rounds++;
			log = g.Do("key Alpha5", "wait 1.6", "replay");
		}
		Assert.InRange(rounds, 4, 6);
		Assert.Matches("Ad: Unity video defaultZone|Ad: interstitial ca-app-pub-0000000000000000/0000000000\\s+event ad close!", log);
		// Showing the ad resets the play counter to 0.
		Assert.Equal(0, GameManager.nGamePlayCount);

		int count = 4;
		// The counter is passed by ref. At 4 nothing shows and it stays 4; at 8 an interstitial
		// shows and the counter resets to 0.
		Assert.DoesNotContain("Ad: ", g.Capture(() => AdMob.instance.ShowInterstitialPlayCout(ref count)));
		Assert.Equal(4, count);
		count = 8;
		Assert.Contains("Ad: interstitial", g.Capture(() => AdMob.instance.ShowInterstitialPlayCout(ref count)));
		Assert.Equal(0, count);
	}

	[Fact]
	public void DebugKeys()
	{
		using var g = new Game();
		// Q does nothing before a round starts, so the score stays 0.
		g.Do("key Q");
		Assert.Contains("score: 0 |", g.Screen());
		g.StartRound();
		g.Do("key Q");
		Assert.Contains("score: 50 |", g.Screen());
		Assert.Contains("25", g.Do("key A"));
		// A, D and S act on every box's effect: A clears the effect colour, D sets the hide-effect
		// sprites and S stops the effect animation.
		Assert.All(GameManager.arrayGameBoxInfo.Cast<GameManager.tagBoxInfo>(), b => Assert.Equal(Color.clear, b.touchBox.objBoxEffect.GetComponent<UISprite>().color));
		g.Do("key D");
		Assert.All(GameManager.arrayGameBoxInfo.Cast<GameManager.tagBoxInfo>(), b => Assert.StartsWith("DefBox_Hide_Effect_", b.touchBox.objBoxEffect.GetComponent<UISprite>().spriteName));
		g.Do("key S");
		Assert.All(GameManager.arrayGameBoxInfo.Cast<GameManager.tagBoxInfo>(), b => Assert.False(b.touchBox.aniBoxEffect.enabled));

		g.Do("key Alpha1");
		// Alpha1 adds two plain boxes to the starting 10.
		Assert.Equal(12, Game.Cells("InGame_DefBox_").Count);
		g.Do("key Alpha4");
		Assert.Equal(2, Game.Cells("InGame_BoombBox_").Count);
		g.Do("key Alpha0");
		// Alpha0 deletes the saved tutorial and best-score keys.
		Assert.False(ES2.Exists("UserTutorial"));
		Assert.False(ES2.Exists("UserBestScore"));
		g.Do("key Alpha5");
		Assert.True(GameManager.bGameOver);
	}

	[Fact]
	public void GpgsGuiButtons()
	{
		using var g = new Game();
		// gui presses the GPGS button with that label; a label with no button prints nothing.
		Assert.Contains("Google GameCenter in Success", g.Do("gui Loing"));
		Assert.Contains("Leaderboard:", g.Do("gui Show Leaderboard"));
		Assert.Contains("Achievements:", g.Do("gui Show Achievement"));
		Assert.Contains("True", g.Do("gui Login 2"));
		Assert.Equal("", g.Do("gui Nothing"));
	}

	[Fact]
	public void TrailFollowsTheDrag()
	{
		using var g = new Game();
		g.StartRound();
		var cells = Game.Cells("InGame_DefBox_");
		g.Do(Game.Drag(cells[0], cells[1]));
		var trail = g.scene.trail.transform.position;
		var box = Game.Box(cells[1]).BoxImage.transform.position;
		// The trail ends on the last dragged box, compared to 3 decimal places.
		Assert.Equal(box.x, trail.x, 3);
		Assert.Equal(box.y, trail.y, 3);
		Assert.Equal(0.2f, g.scene.mainGame.LineEffect.time);
	}

	[Fact]
	public void ViewportRectFollowsItsCorners()
	{
		using var g = new Game();
		// The rect spans from 0.25 to 0.75 on both axes, giving a size of 0.5.
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), g.scene.viewportCamera.rect);
		Assert.Equal(0.5f, g.scene.viewportCamera.orthographicSize);
	}

	[Fact]
	public void RenderQueueIsSetAtLoadAndLater()
	{
		using var g = new Game();
		var changer = g.scene.rqChanger;
		Assert.Equal(3100, changer._mat.renderQueue);
		Assert.Equal(2000, changer._meshRender.sharedMaterials[0].renderQueue);

		// The component is added after load, so its first update during the wait applies queue
		// 3200 to the shared material.
		var late = changer.gameObject.AddComponent<LV0_RQChanger>();
		late._meshRender = changer._meshRender;
		late._renderQueue = 3200;
		g.Do("wait 0.1");
		// Unity's overloaded == reports a destroyed component as null, so the component has
		// removed itself after use.
		Assert.True(late == null);
		Assert.Equal(3200, changer._mat.renderQueue);
	}

	[Fact]
	public void CameraShakesAtGameOver()
	{
		using var g = new Game();
		g.StartRound();
		g.Do("key Alpha5", "wait 0.1");
		// Shortly after game over the camera is offset by the shake; within another 0.5 s the
		// shake reaches 0 and the camera is back at the origin.
		Assert.NotEqual((0f, 0f), (g.scene.mainCamera.transform.localPosition.x, g.scene.mainCamera.transform.localPosition.y));
		g.Do("wait 0.5");
		Assert.Equal(0f, g.scene.camShake.shake);
		Assert.Equal((0f, 0f), (g.scene.mainCamera.transform.localPosition.x, g.scene.mainCamera.transform.localPosition.y));
	}
}
