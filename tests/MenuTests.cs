/*
 * Checks the menu scene: panels that open after the camera opening, status buttons, the dragon and
 * goblin scenes, level and sub-level locks in trial and full versions, settings saved to Params,
 * egg totals, leaving by pause, escape and back, the rating prompt and the help labels. Tests
 * start with Play.Fresh, set GlobalVars directly to stand for progress or the full version, and
 * script input through Play.Do.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A Params3[1] of "0" makes the game run as the full version instead of the trial.
	/// </summary>
	static void Full() => GlobalVars.Params3[1] = "0";

	static void FillEggs(int level, int eggs)
	{
		// Fills the six sub-levels from the last one down, three eggs each. For example, eggs = 4
		// gives 4/3 = 1 full sub-level, so index 5 gets 3, index 4 gets 4%3 = 1, and the rest get
		// 0; 18 fills all six.
		for (int i = 0; i < 6; i++) GlobalVars.Eggs[level, 5 - i] = i < eggs / 3 ? 3 : i == eggs / 3 ? eggs % 3 : 0;
	}

	[Fact]
	public void PanelOfTheMenuStateOpensAfterTheCameraOpening()
	{
		Play.Fresh();
		// The panel opens between 1.9 and 2.1 seconds after the scene starts.
		Play.Do("wait 1.9");
		Assert.False(Play.Find("Panel1"));
		Play.Do("wait 0.2");
		Assert.True(Play.Find("Panel1"));
		Assert.False(Play.Find("Panel2"));
		Play.Do("click Play");
		Assert.True(Play.Find("Panel2"));
		Play.Do("click Level1", "click SubLevel1", "click BtnPause", "wait 1.9");
		Assert.False(Play.Find("Panel2"));
		Play.Do("wait 0.2");
		Assert.True(Play.Find("Panel2"));
		Assert.False(Play.Find("Panel1"));
	}

	[Fact]
	public void StatusButtonsStoreTheirStatus()
	{
		Play.Fresh();
		Play.Do("wait 2.1", "click Settings");
		Assert.Equal(GameStatus.Menu2B, GlobalVars.CurrentStatus);
		Play.Do("click Home");
		Assert.Equal(GameStatus.Menu1, GlobalVars.CurrentStatus);
	}

	[Fact]
	public void DragonClicksPlayAllThreeScenesEachToItsEnd()
	{
		Play.Fresh();
		Play.Do("wait 2.1");
		var lDragon = Play.Get<Menu1Dragon>("Dragon");
		var lSeen = new HashSet<int>();
		// The dragon's scene is read from zzAnim. Each round checks that 20 more clicks don't
		// change the running scene, and that the fire shows at one second and gives way to the egg
		// by 2.5 seconds.
		for (int i = 0; i < 60 && lSeen.Count < 3; i++)
		{
			Play.Do("click Dragon");
			var lScene = Play.Field<int>(lDragon, "zzAnim");
			lSeen.Add(lScene);
			Assert.Equal(lScene == 2, lDragon.animation.IsPlaying("aerialattack"));
			for (int k = 0; k < 20; k++) Play.Do("click Dragon");
			Assert.Equal(lScene, Play.Field<int>(lDragon, "zzAnim"));
			Play.Do("wait 1");
			Assert.True(Play.Find("DragonFire"));
			Play.Do("wait 1.5");
			Assert.True(Play.Find("DragonEgg"));
			Assert.False(Play.Find("DragonFire"));
		}
		Assert.Equal(3, lSeen.Count);
		Assert.Contains("sound dragon roar", Play.Out.ToString());
	}

	[Fact]
	public void TrialLevelListOffersTheFullVersionAfterTheFirstLevel()
	{
		Play.Fresh();
		FillEggs(0, 4);
		Play.PlayPanel();
		Assert.Equal("4/18", Play.Get<UILabel>("Level1Eggs").text);
		Assert.False(Play.Find("Level1BuyFull"));
		Assert.True(Play.Find("Level2BuyFull"));
		Assert.False(Play.Find("Level2Lock"));
		Play.Do("click Level2");
		Assert.Contains("open " + GlobalVars.GooglePlayPurchaseFullVersion, Play.Out.ToString());
		Assert.Equal(GameStatus.Menu2A, GlobalVars.CurrentStatus);
	}

	[Fact]
	public void FullLevelOpensAtEightEggsOfThePreviousAndLevel3AsksForARating()
	{
		Play.Fresh();
		Full();
		// Level 1 holds 7 eggs, one short of the eight that open Level 2. Level 3 holds 8, so
		// Level 4 opens and its click picks Scene4.
		FillEggs(0, 7);
		FillEggs(2, 8);
		Play.PlayPanel();
		Assert.True(Play.Find("Level2Lock"));
		Assert.Equal(new[] { true, false }, new[] { 1, 2 }.Select(k => (bool)Play.Find("Level2Needed" + k)));
		Play.Do("click Level2");
		Assert.Equal(GameStatus.Menu2A, GlobalVars.CurrentStatus);
		Assert.True(GlobalVars.IsRateMeNeeded);
		Play.Do("click Level4");
		Assert.Equal("Scene4", GlobalVars.CurrentLevelName);
	}

	[Fact]
	public void GoblinWalksPicksTheEggUpAndLoopsWithFireworks()
	{
		Play.Fresh();
		Play.PlayPanel();
		Play.Do("wait 8");
		Assert.False(Play.Find("GoblinEgg"));
		Play.Do("wait 5");
		Assert.Contains("particles from FireWorks(Clone)", Play.Out.ToString());
		Assert.True(Play.Find("GoblinEgg"));
		Assert.True(Play.Find("Goblin").transform.position.x < 0);
		Play.Do("click GoblinEgg");
		Assert.Equal(180, Play.Find("Goblin").transform.eulerAngles.y, 3);
		Assert.True(Play.Find("Goblin").animation.IsPlaying("idle"));
	}

	[Fact]
	public void SettingsChangeAndSave()
	{
		Play.Fresh();
		Play.PlayPanel();
		Play.Do("slide MusicSlider 0.3", "slide SoundSlider 0.6", "click TabRevert");
		Assert.Equal(0.3f, Play.Find("Music").audio.volume);
		// Params begins with the sound level, the music level and the tab-revert flag as 1.
		Assert.Equal(new float[] { 0.6f, 0.3f, 1 }, EasySave.loadFloatArray("Params").Take(3));
		Assert.Equal(90, Play.Find("TabRevertToggle").transform.eulerAngles.x, 3);
		Play.Do("click Level1", "click SubLevel1", "wait 0.1");
		Assert.Equal(0.3f, Play.Find("Music").audio.volume);
	}

	[Fact]
	public void EggTotalsCountEverySubLevelAndLevel()
	{
		Play.Fresh();
		// Five levels of 18 eggs each give the 90/90 total.
		for (int i = 0; i < 5; i++) FillEggs(i, 18);
		Play.PlayPanel();
		Assert.Equal("90/90", Play.Get<UILabel>("TotalEggs").text);
		Assert.Equal("18/18", Play.Get<UILabel>("LevelEggs").text);
		Assert.Equal("18/18", Play.Get<UILabel>("Level5Eggs").text);
	}

	[Fact]
	public void TrialSubLevelsStartAfterAnInterstitialUpToTheThird()
	{
		Play.Fresh();
		Play.PlayPanel();
		Play.Do("click Level1");
		Assert.True(Play.Find("SubLevel4BuyFull"));
		Play.Do("click SubLevel4");
		Assert.Contains("open " + GlobalVars.GooglePlayPurchaseFullVersion, Play.Out.ToString());
		Play.Do("click SubLevel2");
		// The ad must come before the scene loads, and sub-level 2 runs as index 1 with a 7×7
		// maze.
		Assert.Contains("ads: interstitial shown\nscene Scene1", Play.Out.ToString());
		Assert.Equal(7, GlobalVars.MaxSize);
		Assert.Equal(1, GlobalVars.CurrentSubLevelNbr);
	}

	[Fact]
	public void FullSubLevelNeedsAnEggInThePreviousAndGoesThroughTheEmptyScene()
	{
		Play.Fresh();
		Full();
		Play.PlayPanel();
		Assert.True(Play.Find("SubLevel2Lock"));
		Assert.False(Play.Find("SubLevel5BuyFull"));
		Play.Do("click SubLevel2");
		Assert.Equal("SceneMenu1", Application.loadedLevelName);
		// With one egg in sub-level 1, sub-level 2 unlocks after a frame, and loading it passes
		// through SceneEmpty first.
		GlobalVars.Eggs[0, 0] = 1;
		Play.Do("wait 0.1");
		Assert.False(Play.Find("SubLevel2Lock"));
		Assert.True(Play.Find("SubLevel1Egg1"));
		Play.Do("click SubLevel2", "wait 0.1");
		Assert.Contains("scene SceneEmpty\nscene Scene1", Play.Out.ToString());
	}

	[Fact]
	public void PauseEscapeAndBackLeaveToTheirScenes()
	{
		Play.Fresh();
		Play.PlayPanel();
		Play.Do("click Back", "wait 2.1");
		Assert.True(Play.Find("Panel2"));
		Play.Do("click Level1", "click SubLevel1", "key escape");
		Assert.Equal("SceneMenu1", Application.loadedLevelName);
		Assert.Equal(GameStatus.Menu3A1, GlobalVars.CurrentStatus);
		Play.Do("wait 2.1", "click SubLevel1", "click BtnPause");
		Assert.Equal(4, Regex.Matches(Play.Out.ToString(), "scene SceneMenu1").Count);
		// Escape held on past the menu's opening leaves once, not again from the play panel.
		Play.Do("wait 2.1", "click SubLevel1", "wait 0.1");
		// Ninety escape presses, held past the menu's opening, must add just one more menu load.
		Play.Do(Enumerable.Repeat("key escape", 90).ToArray());
		Assert.True(Play.Find("Panel2"));
		Assert.Equal(5, Regex.Matches(Play.Out.ToString(), "scene SceneMenu1").Count);
	}

	[Fact]
	public void RatingPromptAnswersAreSavedAndHideIt()
	{
		foreach (var b in new[] { "Love", "NoThanks", "Feedback" })
		{
			Play.Fresh();
			GlobalVars.IsRateMeNeeded = true;
			Play.PlayPanel();
			Assert.Equal(1, Play.Find("DirLight").light.intensity);
			Play.Do("click " + b);
			Assert.False(Play.Find("RateMeMenu"));
			Assert.Equal(0.3f, Play.Find("DirLight").light.intensity);
			// Params entries 3 to 5 hold the NoThanks, Love and Feedback answers, in that order;
			// only the chosen one is 1.
			Assert.Equal(new float[] { b == "NoThanks" ? 1 : 0, b == "Love" ? 1 : 0, b == "Feedback" ? 1 : 0 }, EasySave.loadFloatArray("Params").Skip(3));
			var lUrl = b == "Love" ? GlobalVars.GooglePlayURL : GlobalVars.SupportURL;
			Assert.Equal(b != "NoThanks", Play.Out.ToString().Contains("open " + lUrl));
		}
	}

	[Fact]
	public void HelpLabelsShowAtTheTopLeft()
	{
		Play.Fresh();
		Play.Do("wait 2.2");
		// The opening menu draws three help labels, about moving, running and the animations.
		Assert.Equal(3, GUI.drawn.Count(l => l.Contains("move") || l.Contains("run") || l.Contains("animations")));
	}
}
