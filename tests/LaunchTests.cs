/*
 * Checks the game's launch state: the files a first run writes, their round trip through
 * GlobalVars' save and load methods, the padding of a short Params file, the device binding of
 * Params3, the file each maze sub-level maps to, and how licence answers move the trial flag. Each
 * test begins from Play.Fresh, then calls GlobalVars or sends licence messages directly and reads
 * the results back through EasySave and GlobalVars.
 */
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchCreatesSavedStateInTrialWithAdsAndBilling()
	{
		Play.Fresh();
		foreach (var f in new[] { "SavedEggs", "Params", "EggsTime", "Params3" }) Assert.True(EasySave.fileExists(f), f);
		// Entry 1 is the trial flag, which MenuTests sets to "0" for the full version, and entry 2
		// decides whether a licensed answer may clear it, as the last test shows.
		Assert.Equal(new[] { GlobalVars.VersionNbr, "1", "1" }, GlobalVars.Params3.Take(3));
		Assert.Equal(new float[120], GlobalVars.EggsTime);
		Assert.True(AdMobAndroid.bannerUp);
		Assert.True(AdMobAndroid.isInterstitalReady());
		Assert.Equal("YOUR_GOOGLE_PLAY_PUBLIC_KEY", GoogleIAB.publicKey);
	}

	[Fact]
	public void SavedStateLoadsBack()
	{
		Play.Fresh();
		var gv = GlobalVars.instance;
		GlobalVars.SoundLevel = 0.25f;
		GlobalVars.IsTabRevert = false;
		GlobalVars.Eggs[4, 5] = 3;
		GlobalVars.EggsTime[119] = 12;
		gv.SaveParams();
		gv.SaveEggs();
		gv.SaveEggsTime();
		// The values come back only if Awake reloads the three files, so the asserts test the load
		// path as well as the saves.
		gv.Awake();
		Assert.Equal(0.25f, GlobalVars.SoundLevel);
		Assert.False(GlobalVars.IsTabRevert);
		Assert.Equal(3, GlobalVars.Eggs[4, 5]);
		Assert.Equal(12, GlobalVars.EggsTime[119]);
	}

	[Fact]
	public void OlderParamsFileLoadsWithRateMeAnswersFalseAndSavesSix()
	{
		Play.Fresh();
		// A Params file with three entries has no rating answers, so loading must leave all three
		// false and saving must pad the file to six entries.
		EasySave.save(new float[] { 0.5f, 0.75f, 0 }, "Params");
		GlobalVars.IsRateMeLove = GlobalVars.IsRateMeNoThanks = GlobalVars.IsRateMeFeedback = true;
		GlobalVars.instance.LoadParams();
		Assert.False(GlobalVars.IsRateMeLove || GlobalVars.IsRateMeNoThanks || GlobalVars.IsRateMeFeedback);
		Assert.Equal(0.75f, GlobalVars.MusicLevel);
		GlobalVars.instance.SaveParams();
		Assert.Equal(new float[] { 0.5f, 0.75f, 0, 0, 0, 0 }, EasySave.loadFloatArray("Params"));
	}

	[Fact]
	public void Params3IsBoundToTheDeviceAndTaggedByInstall()
	{
		Play.Fresh();
		// With another device identifier, the stored Params3 can no longer be read. Once the file
		// is deleted, loading writes a new one, and a second load must read the same version back.
		SystemInfo.deviceUniqueIdentifier = "another phone";
		Assert.ThrowsAny<CryptographicException>(() => GlobalVars.instance.LoadParams3());
		System.IO.File.Delete(System.IO.Path.Combine(EasySave.folder, "Params3"));
		GlobalVars.instance.LoadParams3();
		Assert.Equal("1.12", GlobalVars.Params3[0]);
		GlobalVars.instance.LoadParams3();
		Assert.Equal("1.12", GlobalVars.Params3[0]);
	}

	[Fact]
	public void MazeFilesMapSubLevelsAndAMissingOneLeavesTheMaze()
	{
		Play.Fresh();
		var gv = GlobalVars.instance;
		// Sub-levels 0 to 5 map to the files Params6, 4, 2, 8, 10 and 12, and any index outside
		// that range, such as -1 or 6, gives null.
		Assert.Equal(new[] { "Params6", "Params4", "Params2", "Params8", "Params10", "Params12", null, null },
			new[] { 0, 1, 2, 3, 4, 5, -1, 6 }.Select(gv.GetMazeFileName));
		var lMaze = GlobalVars.Maze = new int[2, 2];
		// With no Params8 file yet, LoadMaze returns 0 and leaves the current maze object in
		// place. After SaveMaze it returns 1 and fills in an equal array.
		Assert.Equal(0, gv.LoadMaze(3));
		Assert.Same(lMaze, GlobalVars.Maze);
		gv.SaveMaze(3);
		GlobalVars.Maze = null;
		Assert.Equal(1, gv.LoadMaze(3));
		Assert.Equal(lMaze, GlobalVars.Maze);
	}

	[Fact]
	public void RefusedLicenceKeepsTrialAndShowsTheWarningUntilOk()
	{
		Play.Fresh();
		Assert.True(Play.Find("LicenceWarning"));
		Play.Do("click LicenceOK");
		Assert.False(Play.Find("LicenceWarning"));
		// Set to full and saved; after the menu reloads, the warning shows again and the saved
		// flag is back at "1".
		GlobalVars.Params3[1] = "0";
		GlobalVars.instance.SaveParams3();
		Application.LoadLevel("SceneMenu1");
		Play.Do("wait 0.1");
		Assert.True(Play.Find("LicenceWarning"));
		GlobalVars.instance.LoadParams3();
		Assert.Equal("1", GlobalVars.Params3[1]);
	}

	[Fact]
	public void LicensedAnswerClearsTheWarningAndLeavesTrialOnlyWhenParams3Allows()
	{
		Play.Fresh();
		var lLicence = Play.Find("Licence");
		// The answer "0" hides the invalid-licence warning but keeps the trial while Params3[2] is
		// "1"; only after entry 2 becomes "0" does the same answer set the trial flag to "0".
		lLicence.SendMessage("OnLVLCheckCompleted", "0");
		Assert.False(GlobalVars.ShowInvalidLicense);
		Assert.Equal("1", GlobalVars.Params3[1]);
		GlobalVars.Params3[2] = "0";
		lLicence.SendMessage("OnLVLCheckCompleted", "0");
		Assert.Equal("0", GlobalVars.Params3[1]);
	}
}
