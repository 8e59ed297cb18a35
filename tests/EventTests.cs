/*
 * Tests for the board's special events, each run on a fresh Game with timed spawning stopped.
 * Debug keys place a scale or chord event, and taps or waits drive it. The tests then check which
 * cells are still visible and read the event state in GameManager's statics. ScaleCells and TapAll
 * turn the numbered event sprites into board cells and then into tap commands, in numeric order.
 */
using System.Linq;
using Xunit;

public class EventTests
{
	static (int row, int col)[] ScaleCells()
	{
		// Cell uses Single, so this throws unless exactly one visible, touchable box shows each of
		// the five scale sprites.
		return Enumerable.Range(1, 5).Select(n => Game.Cell("InGame_ScaleBox_" + n)).ToArray();
	}

	static string[] TapAll((int row, int col)[] cells)
	{
		return cells.Select(c => "tap " + c.row + " " + c.col).ToArray();
	}

	[Fact]
	public void ScaleTouchedInOrderClearsItsBoxesAndTheirNeighbours()
	{
		using var g = new Game();
		g.StartRound();
		g.Do("key Alpha2");
		Assert.True(GameManager.bScaleEventCreate);
		var scale = ScaleCells();
		// Neighbours are gathered before any tap, while their sprites still read as plain boxes;
		// Adjacent means one step along a row or column.
		var neighbours = Game.Cells("InGame_DefBox_").Where(p => scale.Any(s => Game.Adjacent(p, s))).ToList();

		g.Do(TapAll(scale));
		Assert.DoesNotContain(scale, Game.Visible);
		Assert.DoesNotContain(neighbours, Game.Visible);
		Assert.False(GameManager.bScaleEventCreate);
		Assert.Empty(GameManager.eventScaleInfo.listBoxIndex);
		Assert.Equal(Defines.EventType.NON, GameManager.eCurrentEventState);
	}

	[Fact]
	public void ScaleOutOfOrderStartsOver()
	{
		using var g = new Game();
		g.StartRound();
		g.Do("key Alpha2");
		var scale = ScaleCells();

		// Pressing box 1 swaps it to its pushed sprite. Tapping box 3 next breaks the order, plays
		// the fail sound, restores the sprite and sets the step counter back to 0.
		g.Tap(scale[0]);
		Assert.Equal("InGame_ScaleBox_Push_1", Game.Sprite(scale[0]));
		Assert.Contains("Sound: EventFail", g.Tap(scale[2]));
		Assert.Equal("InGame_ScaleBox_1", Game.Sprite(scale[0]));
		Assert.Equal(0, GameManager.eventScaleInfo.nCurrentCommend);

		g.Tap(scale[0]);
		var plain = g.Plain();
		int count = Game.Box(plain).GetTouchCount();
		// A plain tap during the scale neither lowers that box's number nor keeps the pressed box
		// 1.
		g.Tap(plain);
		Assert.Equal(count, Game.Box(plain).GetTouchCount());
		Assert.Equal("InGame_ScaleBox_1", Game.Sprite(scale[0]));

		g.Do(TapAll(scale));
		Assert.DoesNotContain(scale, Game.Visible);
	}

	[Fact]
	public void ChordThenAPlainTapClearsThatNumber()
	{
		using var g = new Game();
		g.StartRound();
		var one = g.Plain();
		// Taps the highest plain box down to a count of 1, so the list of ones below includes it.
		g.Tap(one, Game.Box(one).GetTouchCount() - 1);
		var ones = Game.Cells("InGame_DefBox_1");
		g.Do("key Alpha3");
		Assert.True(GameManager.bChordCreate);
		var chord = new[] { 1, 3, 5 }.Select(n => Game.Cell("InGame_ChordBox_" + n)).ToArray();
		g.Do(TapAll(chord));
		Assert.True(GameManager.eventChordInfo.bSuccess);

		int score = GameManager.nTouchScore;
		g.Tap(one);
		// Clearing fades the boxes out, and Visible checks alpha, so the wait lets the fade
		// finish.
		g.Do("wait 0.3");
		Assert.DoesNotContain(ones, Game.Visible);
		Assert.Equal(score + ones.Count, GameManager.nTouchScore);
		Assert.DoesNotContain(chord, Game.Visible);
		Assert.False(GameManager.bChordCreate);
		Assert.False(GameManager.eventChordInfo.bSuccess);
		Assert.Empty(GameManager.eventChordInfo.listBoxIndex);
	}

	[Theory]
	[InlineData(Defines.EventType.SCALE, 5)]
	[InlineData(Defines.EventType.CHORD, 3)]
	public void EventThatFillsTheBoardEndsTheRound(Defines.EventType type, int boxes)
	{
		using var g = new Game();
		g.StartRound();
		var one = g.Plain();
		// Clears one box: the board holds 4×6 = 24 cells, 10 start filled, so 15 are free.
		g.Tap(one, Game.Box(one).GetTouchCount());
		g.Do("wait 0.3");
		while (GameManager.listShuffleIndex.Count > boxes) g.Do("key Alpha1");
		Assert.Equal(boxes, GameManager.listShuffleIndex.Count);
		var pool = StageData.instance.listCreateBoxTypePercent;
		for (int i = 0; i < pool.Count; i++) pool[i] = type;
		// Fills the whole spawn pool with the event and makes stage 0, level 0 spawn every 0.05 s,
		// so the next spawn is that event and uses up every free cell.
		StageData.instance.arrStage[0].arrCreateBoxTime[0] = 0.05f;

		var log = g.Do("wait 0.3");
		Assert.True(GameManager.bGameOver);
		Assert.DoesNotContain("Exception", log);
		g.Do("wait 1.6");
		Assert.Contains("GameOver", g.Panels());
	}
}
