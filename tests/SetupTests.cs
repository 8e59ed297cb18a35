/*
 * Tests of setup that needs little or no play. They check the box-type pool built for each stage,
 * saved settings that survive a second start on the same save folder, and the tile positions the
 * grid computes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SetupTests
{
	[Fact]
	public void StageDataPoolFollowsTheStage()
	{
		using var g = new Game();
		var pool = StageData.instance.listCreateBoxTypePercent;
		// The first stage's 100-entry pool is 75 plain and 25 bomb.
		Assert.Equal(75, pool.Count(t => t == Defines.EventType.DEFAULT));
		Assert.Equal(25, pool.Count(t => t == Defines.EventType.BOOMB));

		StageData.instance.StageIndex = 3;
		// The pool list is refilled in place, so the reference read above sees stage index 3 with
		// 40 bombs.
		StageData.instance.RenewalCreateBoxTypePercent();
		Assert.Equal(100, pool.Count);
		Assert.Equal(40, pool.Count(t => t == Defines.EventType.BOOMB));
	}

	[Fact]
	public void UserSaveDataKeepsWhatWasSaved()
	{
		var folder = System.IO.Directory.CreateTempSubdirectory("save").FullName;
		// With a folder passed in, Game does not delete it on dispose, so the second start reads
		// the same saves and the finally block removes the folder.
		using (var g = new Game(folder))
		{
			Assert.Equal(0, UserSaveData.instance.GetBestScore());
			Assert.True(UserSaveData.instance.GetSound());
			Assert.False(UserSaveData.instance.GetTutorial());
			UserSaveData.instance.SetBestScore(42);
			UserSaveData.instance.SetSound(false);
			UserSaveData.instance.SetTutorial(true);
		}
		try
		{
			using var again = new Game(folder);
			Assert.Equal(42, UserSaveData.instance.GetBestScore());
			Assert.False(UserSaveData.instance.GetSound());
			Assert.True(UserSaveData.instance.GetTutorial());
			Assert.Contains("home: Best Score : 42", again.Screen());
			Assert.Contains("sound: Icon_Sound_Off, Icon_Sound_Off", again.Screen());
		}
		finally { System.IO.Directory.Delete(folder, true); }
	}

	[Fact]
	public void GridIsCentredWithTopLeftFirst()
	{
		GridManager.GridInit();
		var pos = GridManager.vArrayTilePos;
		// Tiles step 151 across and 145 down, so [3,5] sits at -377 + 5×151 = 378 and 202 − 3×145
		// = -233, nearly centred around the origin.
		Assert.Equal((-377f, 202f), (pos[0, 0].x, pos[0, 0].y));
		Assert.Equal(-377f + 151f, pos[0, 1].x);
		Assert.Equal(202f - 145f, pos[1, 0].y);
		Assert.Equal((378f, -233f), (pos[3, 5].x, pos[3, 5].y));
	}
}
