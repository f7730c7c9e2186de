/*
 * Holds the game's shared state in static fields and persists it with EasySave: best egg counts
 * per sublevel, egg times, audio and rating settings, an encrypted settings array and per-level
 * mazes. Awake loads each store in a fixed order. For a missing file, the load writes defaults and
 * then reads them back. Awake then sets up or removes AdMob ads according to Params3[1]. The
 * object survives scene loads, and other scripts save through instance, which Main finds in the
 * scene; Main also fills the Google Play product list used for the purchase.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalVars : MonoBehaviour
{
	[NonSerialized]
	public static GlobalVars instance;
	[NonSerialized]
	public static bool IsDebug = false;
	[NonSerialized]
	public static string VersionNbr = "1.15";
	[NonSerialized]
	public static string Market = "GooglePlay";
	[NonSerialized]
	public static bool isOSInerstitial = false;
	[NonSerialized]
	public static string iPadURL = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID";
	[NonSerialized]
	public static string iPhoneURL = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID";
	[NonSerialized]
	public static string GooglePlayURL = "market://details?id=com.example.dragoneggslite";
	[NonSerialized]
	public static string SupportURL = "http://www.dragongames.example/?q=SupportForm";
	[NonSerialized]
	public static string GooglePlayPurchaseFullVersion = "market://details?id=com.example.dragoneggs";
	string _FileName = "SavedEggs";
	string _ParamsFileName = "Params";
	string _EggsTimeFileName = "EggsTime";
	string _MazeFileName2 = "Params2";
	string _MazeFileName4 = "Params4";
	string _MazeFileName6 = "Params6";
	string _MazeFileName8 = "Params8";
	string _MazeFileName10 = "Params10";
	string _MazeFileName12 = "Params12";
	string _ParamsFileName3 = "Params3";
	[NonSerialized]
	public static int MaxNbrOfLevel = 5;
	[NonSerialized]
	public static int MaxNbrfSubLevel = 6;
	[NonSerialized]
	public static int EggsPrevLevelNeeded = 8;
	[NonSerialized]
	public static int NbrOfStaticObj = 40;
	[NonSerialized]
	public static float SolutionDuration = 45f;
	[NonSerialized]
	public static float TimeBetweenSolutions = 90f;
	[NonSerialized]
	public static bool JustLaunched = true;
	[NonSerialized]
	public static float MaxSize = 7;
	[NonSerialized]
	public static float UnitSize = 10;
	[NonSerialized]
	public static int[,] Maze;
	[NonSerialized]
	public static int ActiveView = 0;
	[NonSerialized]
	public static float SoundLevel = 1;
	[NonSerialized]
	public static float MusicLevel = 1;
	[NonSerialized]
	public static bool IsTabRevert = true;
	[NonSerialized]
	public static bool IsRateMeNoThanks = false;
	[NonSerialized]
	public static bool IsRateMeLove = false;
	[NonSerialized]
	public static bool IsRateMeFeedback = false;
	[NonSerialized]
	public static bool IsRateMeNeeded = false;
	[NonSerialized]
	public static bool IsSolutionPlaying = false;
	[NonSerialized]
	public static bool ShowInvalidLicense = false;
	[NonSerialized]
	public static int CurrentLevel = 0;
	[NonSerialized]
	public static int CurrentSubLevelNbr = 0;
	[NonSerialized]
	public static string CurrentLevelName = "Scene1";
	[NonSerialized]
	public static int CurrentEggsFound = 0;
	[NonSerialized]
	public static GameStatus CurrentStatus;
	[NonSerialized]
	public static bool CanUseSol = false;
	[NonSerialized]
	public static int[,] Eggs;
	[NonSerialized]
	public static float[] Params;
	[NonSerialized]
	public static float[] EggsTime;
	[NonSerialized]
	public static float[] CurrentEggsTime = new float[]{
		0,
		0,
		0,
		0
	};
	[NonSerialized]
	public static int MenuToShow = 0;
	[NonSerialized]
	public static bool PurchaseInProgress = false;
	[NonSerialized]
	public static string[] productIdentifiers;
	[NonSerialized]
	public static string[] Params3 = new string[]{
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null,
		null
	};
	[NonSerialized]
	public static bool okToPurchase = false;
	public virtual void OnApplicationQuit()
	{
		instance = null;
	}
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		// Params3 must load before Params: LoadParams3 treats an existing Params file as an
		// earlier install, and LoadParams would create that file if it ran first.
		InitParams3();
		LoadParams3();
		InitEggs();
		LoadEggs();
		InitParams();
		LoadParams();
		InitEggsTime();
		LoadEggsTime();
		// With Params3[1] equal to "1", the first Awake of a run sets up AdMob and the bottom
		// banner; later Awakes only request an interstitial and refresh; any other value removes
		// the banner.
		if (Params3[1] == "1")
		{
			if (GlobalVars.JustLaunched)
			{
				AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
				AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
				AdMobAndroid.requestInterstital("YOUR_ADMOB_PUBLISHER_ID");
			}
			else
			{
				AdMobAndroid.requestInterstital("YOUR_ADMOB_PUBLISHER_ID");
				AdMobAndroid.refreshAd();
			}
		}
		else
		{
			AdMobAndroid.destroyBanner();
		}
		GlobalVars.JustLaunched = false;
	}
	public virtual void InitEggs()
	{
		// A 5 by 6 grid of best egg counts, one per level and sublevel, starting at zero.
		Eggs = new int[MaxNbrOfLevel, MaxNbrfSubLevel];
		int i = 0;
		while (i < MaxNbrOfLevel)
		{
			int k = 0;
			while (k < MaxNbrfSubLevel)
			{
				Eggs[i, k] = 0;
				++k;
			}
			++i;
		}
	}
	public virtual void LoadEggs()
	{
		// A missing file is written from the zeroed grid, so Eggs always ends up holding what is
		// on disk.
		if (!EasySave.fileExists(_FileName))
		{
			EasySave.save(Eggs, _FileName);
		}
		Eggs = EasySave.loadIntArray2(_FileName);
	}
	public virtual void SaveEggs()
	{
		EasySave.save(Eggs, _FileName);
	}
	public virtual void InitParams()
	{
		Params = new float[6];
		int i = 0;
		while (i < 3)
		{
			Params[i] = 1;
			++i;
		}
	}
	public virtual void LoadParams()
	{
		if (!EasySave.fileExists(_ParamsFileName))
		{
			Params[0] = 1;
			Params[1] = 1;
			Params[2] = 0;
			Params[3] = 0;
			Params[4] = 0;
			Params[5] = 0;
			EasySave.save(Params, _ParamsFileName);
		}
		// Layout: [0] sound, [1] music, [2] tab-revert flag, [3] to [5] rate-me flags, with flags
		// stored as 1 or 0.
		Params = EasySave.loadFloatArray(_ParamsFileName);
		SoundLevel = Params[0];
		MusicLevel = Params[1];
		IsTabRevert = Params[2] == 1;
		// A stored array shorter than six entries leaves the missing rate-me flags false; a
		// four-entry file, for example, sets only IsRateMeNoThanks from data.
		if (Params.Length >= 4)
		{
			IsRateMeNoThanks = Params[3] == 1;
		}
		else
		{
			IsRateMeNoThanks = false;
		}
		if (Params.Length >= 5)
		{
			IsRateMeLove = Params[4] == 1;
		}
		else
		{
			IsRateMeLove = false;
		}
		if (Params.Length >= 6)
		{
			IsRateMeFeedback = Params[5] == 1;
		}
		else
		{
			IsRateMeFeedback = false;
		}
	}
	public virtual void SaveParams()
	{
		Params = new float[6];
		Params[0] = SoundLevel;
		Params[1] = MusicLevel;
		Params[2] = IsTabRevert ? 1 : 0;
		Params[3] = IsRateMeNoThanks ? 1 : 0;
		Params[4] = IsRateMeLove ? 1 : 0;
		Params[5] = IsRateMeFeedback ? 1 : 0;
		EasySave.save(Params, _ParamsFileName);
	}
	public virtual void InitParams3()
	{
		Params3 = new string[10];
		int i = 0;
		while (i < 10)
		{
			// Each slot gets the prefix followed by its index 0 to 9, so none equals "1" unless
			// loaded or set.
			Params3[i] = "RienDuTout" + i;
			++i;
		}
	}
	public virtual void LoadParams3()
	{
		// Encryption is shared EasySave state keyed to this device's identifier, so Params3 can
		// only be read back on the same device.
		EasySave.encryptionPassword = SystemInfo.deviceUniqueIdentifier;
		EasySave.encryptionOn = true;
		if (!EasySave.fileExists(_ParamsFileName3))
		{
			// Without a Params3 file, an existing Params file is recorded as version "1.12",
			// otherwise VersionNbr; both cases set slots 1 and 2 to "1" and save at once.
			if (!EasySave.fileExists(_ParamsFileName))
			{
				Params3[0] = VersionNbr;
				Params3[1] = "1";
				Params3[2] = "1";
				SaveParams3();
			}
			else
			{
				Params3[0] = "1.12";
				Params3[1] = "1";
				Params3[2] = "1";
				SaveParams3();
			}
		}
		else
		{
			Params3 = EasySave.loadStringArray(_ParamsFileName3);
		}
		// Must stay off before the plain Eggs, Params and EggsTime files are loaded after this.
		EasySave.encryptionOn = false;
	}
	public virtual void SaveParams3()
	{
		EasySave.encryptionPassword = SystemInfo.deviceUniqueIdentifier;
		EasySave.encryptionOn = true;
		EasySave.save(Params3, _ParamsFileName3);
		EasySave.encryptionOn = false;
	}
	public virtual void InitEggsTime()
	{
		// Four slots per sublevel, 5 × 6 × 4 = 120, at level*24 + sublevel*4 + slot; slots 0 to 2
		// hold egg pickup times and slot 3 the exit time.
		EggsTime = new float[120];
		int i = 0;
		while (i < 120)
		{
			EggsTime[i] = 0;
			++i;
		}
	}
	public virtual void LoadEggsTime()
	{
		if (!EasySave.fileExists(_EggsTimeFileName))
		{
			EasySave.save(EggsTime, _EggsTimeFileName);
		}
		EggsTime = EasySave.loadFloatArray(_EggsTimeFileName);
	}
	public virtual void SaveEggsTime()
	{
		EasySave.save(EggsTime, _EggsTimeFileName);
	}
	public virtual string GetMazeFileName(int vLevelNbr)
	{
		string vResult = null;
		// Level numbers 0 to 5 map to maze files; any other number returns null.
		switch (vLevelNbr)
		{
			case 0:
			{
				vResult = _MazeFileName6;
				break;
			}
			case 1:
			{
				vResult = _MazeFileName4;
				break;
			}
			case 2:
			{
				vResult = _MazeFileName2;
				break;
			}
			case 3:
			{
				vResult = _MazeFileName8;
				break;
			}
			case 4:
			{
				vResult = _MazeFileName10;
				break;
			}
			case 5:
			{
				vResult = _MazeFileName12;
				break;
			}
		}
		return vResult;
	}
	public virtual void SaveMaze(int vLevelNbr)
	{
		EasySave.save(Maze, GetMazeFileName(vLevelNbr));
	}
	public virtual int LoadMaze(int vLevelNbr)
	{
		int vResult = 0;
		// Returns 1 after replacing Maze from disk, or 0 when the file is missing, leaving Maze
		// unchanged.
		if (!EasySave.fileExists(GetMazeFileName(vLevelNbr)))
		{
			vResult = 0;
		}
		else
		{
			Maze = EasySave.loadIntArray2(GetMazeFileName(vLevelNbr));
			vResult = 1;
		}
		return vResult;
	}
	public virtual void PuchaseGooglePlayUpgrade()
	{
		// The flag blocks a second request while set; productIdentifiers must already be filled by
		// Main.
		if (PurchaseInProgress)
		{
			return;
		}
		else
		{
			PurchaseInProgress = true;
			GoogleIAB.purchaseProduct(productIdentifiers[0]);
		}
	}
	public virtual void Main()
	{
		// instance gets a non-null value only here, and InGameExit saves through it.
		instance = (GlobalVars)UnityEngine.Object.FindObjectOfType(typeof(GlobalVars));
		if (instance == null)
		{
			Debug.Log("Could not locate an GlobalVars object. You have to have exactly one AManager in the scene.");
		}
		productIdentifiers = new string[1];
		productIdentifiers[0] = "com.example.dragoneggslite.pro_upgrade";
		if (Market == "GooglePlay")
		{
			GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		}
	}
}
