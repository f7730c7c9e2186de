// The scenes that the engine would load, built from what their scripts read: every name they
// find, every field set as the engine's editor would have set it, blank objects in place of art,
// clips with a length.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scene1 to Scene5 share one builder, so every level gets the same objects; SceneEmpty holds
	/// only a MoveToNextScene.
	/// </summary>
	public static void Register()
	{
		Application.AddScene("SceneMenu1", Menu);
		Application.AddScene("SceneEmpty", () => Make("NextScene").AddComponent<MoveToNextScene>());
		for (int i = 1; i <= 5; i++) Application.AddScene("Scene" + i, Level);
	}

	/// <summary>
	/// With no parent the object is a root, and Load destroys roots not marked to keep at the next
	/// scene change; children go with their parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

	static AudioSource Sound(GameObject g, string clip, float length)
	{
		var s = g.AddComponent<AudioSource>();
		s.clip = Clip(clip, length);
		return s;
	}

	/// <summary>
	/// Every clip named in one call gets the same length: the dragon's three clips last 3 s each.
	/// </summary>
	static Animation Anim(GameObject g, float length, params string[] clips)
	{
		var a = g.AddComponent<Animation>();
		foreach (var c in clips) a.AddClip(new AnimationClip { length = length }, c);
		return a;
	}

	/// <summary>
	/// The button hangs under its panel, so switching the panel on or off covers it too.
	/// </summary>
	static void Button(GameObject panel, string name, GameStatus status) =>
		Make(name, panel).AddComponent<MenuChangeStatus>().vNewStatus = status;

	static void Total(GameObject panel, string name, bool grandTotal)
	{
		var g = Make(name, panel);
		var t = g.AddComponent<MenuTotEggs>();
		t.IsGrandTotal = grandTotal;
		// The label sits on the same object as its MenuTotEggs.
		t.lblTotEgssFound = g.AddComponent<UILabel>();
	}

	static void Menu()
	{
		Make("GlobalVars").AddComponent<GlobalVars>();
		var lLicence = Make("Licence");
		lLicence.AddComponent<CheckLVL>();
		var lWarning = Make("LicenceWarning", lLicence);
		Make("LicenceOK", lWarning).AddComponent<LVLBtn>();
		lLicence.AddComponent<LVLShow>().vLVLWarning = lWarning;

		var lCamera = Make("Camera", null, 0, 0, -10);
		// The tag lets Camera.main find this camera while it is active and enabled.
		lCamera.tag = "MainCamera";
		var lShow = lCamera.AddComponent<MenuShowingPanel>();
		lShow.vCamera = lCamera.AddComponent<Camera>();
		// Neither the state nor the Animation is set to Loop, so Tick stops this clip once its 2 s
		// (60 frames) have passed.
		Anim(lCamera, 2, "Menu1Anim").Play("Menu1Anim");
		var lMusic = Make("Music");
		// The clip lasts 600 s, so isPlaying stays true for 18000 frames.
		Sound(lMusic, "menu music", 600).Play();
		lMusic.AddComponent<SetMusicVolume>();
		var lLight = Make("DirLight");
		lLight.AddComponent<Light>().intensity = 0.3f;

		// Panel 1: the main menu.
		var lPanel1 = lShow.vPanelMenu1 = Make("Panel1");
		var lDragon = Make("Dragon", lPanel1, 1, -0.75f);
		Anim(lDragon, 3, "fireBreath", "aerialattack", "idle");
		var lDragonScript = lDragon.AddComponent<Menu1Dragon>();
		lDragonScript.vDragonFire = Make("DragonFire", lPanel1, 0, -0.75f);
		lDragonScript.vGnomeLeft = Make("Gnome", lPanel1, -2, -0.85f);
		lDragonScript.vGoblinLeft = Make("GoblinLeft", lPanel1, -2.5f, -0.85f);
		Anim(lDragonScript.vGoblinLeft, 1, "idle", "run");
		lDragonScript.vEgg1 = Make("DragonEgg", lPanel1, -0.2f, -0.85f);
		lDragonScript.audioClip = Clip("dragon roar", 2);
		Button(lPanel1, "Play", GameStatus.Menu2A);
		Button(lPanel1, "Settings", GameStatus.Menu2B);
		Total(lPanel1, "TotalEggs", true);
		Make("Help", lPanel1).AddComponent<GuiTextDragon>();

		// Panel 2: levels, sub-levels, settings and the rating prompt.
		var lPanel2 = lShow.vPanelMenu2 = Make("Panel2");
		// levelNbr counts from 0, names from 1: i = 0 gives Level1 loading Scene1, placed at x =
		// -4, up to Level5 at x = 4.
		for (int i = 0; i < 5; i++)
		{
			var n = "Level" + (i + 1);
			var l = Make(n, lPanel2, i * 2 - 4, 1).AddComponent<Menu2A>();
			l.levelNbr = i;
			l.levelName = "Scene" + (i + 1);
			l.locker = Make(n + "Lock", l.gameObject);
			l.buyfull = Make(n + "BuyFull", l.gameObject);
			l.lblEggsFound = Make(n + "Eggs", l.gameObject).AddComponent<UILabel>();
			l.EggNeeded = new GameObject[8];
			// Eight markers, EggNeeded[0] to [7], named Level1Needed1 to Level1Needed8 for the
			// first level.
			for (int k = 0; k < 8; k++) l.EggNeeded[k] = Make(n + "Needed" + (k + 1), l.gameObject);
		}
		var lGoblin = Make("Goblin", lPanel2, -2.5f, -1, -1);
		lGoblin.transform.eulerAngles = new Vector3(0, 90, 0);
		Anim(lGoblin, 1, "walk", "idle").Play("walk");
		// The walk state keeps wrapMode Default, so this Loop makes it wrap every 1 s instead of
		// stopping.
		lGoblin.animation.wrapMode = WrapMode.Loop;
		var lGoblinScript = lGoblin.AddComponent<Menu2AGoblin>();
		lGoblinScript.vSpeed = 0.5f;
		lGoblinScript.vEgg = Make("GoblinEgg", lPanel2, 0.6f, -1, -1);
		lGoblinScript.vEgg.AddComponent<Menu2AEgg>().vGoblin = lGoblin;
		// A root object, outside Panel2, so switching the panels does not switch it; it starts
		// inactive.
		lGoblinScript.vFireWorks = Make("FireWorks", null, 2.5f, 0, -1);
		lGoblinScript.vFireWorks.AddComponent<ParticleEmitter>();
		lGoblinScript.vFireWorks.active = false;
		// Size by sub-level index: SubLevel1 gets 5, SubLevel6 gets 30; they stand at x = -5 to 5.
		int[] lSizes = { 5, 7, 10, 14, 20, 30 };
		for (int i = 0; i < 6; i++)
		{
			var n = "SubLevel" + (i + 1);
			var s = Make(n, lPanel2, i * 2 - 5, -2).AddComponent<Menu3A1>();
			s.SubLevelNbr = i;
			s.levelSize = lSizes[i];
			s.egg1 = Make(n + "Egg1", s.gameObject);
			s.egg2 = Make(n + "Egg2", s.gameObject);
			s.egg3 = Make(n + "Egg3", s.gameObject);
			s.locker = Make(n + "Lock", s.gameObject);
			s.buyfull = Make(n + "BuyFull", s.gameObject);
		}
		Total(lPanel2, "LevelEggs", false);
		var lMusicSlider = Make("MusicSlider", lPanel2);
		var lChkMusic = lMusicSlider.AddComponent<Menu2BChkMusic>();
		lChkMusic.vSlider = lMusicSlider.AddComponent<UISlider>();
		// The music slider is handed the menu's Music object, the one playing the menu music.
		lChkMusic.vMusic = lMusic;
		var lSoundSlider = Make("SoundSlider", lPanel2);
		lSoundSlider.AddComponent<Menu2BChkSound>().vSlider = lSoundSlider.AddComponent<UISlider>();
		var lTabRevert = Make("TabRevert", lPanel2);
		lTabRevert.AddComponent<Menu2BChkTabRevert>().vToggle = Make("TabRevertToggle", lTabRevert);
		Button(lPanel2, "Home", GameStatus.Menu1);
		var lRateMe = Make("RateMe", lPanel2).AddComponent<RateMeModule>();
		lRateMe.vDirLight = lLight;
		lRateMe.vRateMeMenu = Make("RateMeMenu", lRateMe.gameObject);
		Make("Love", lRateMe.vRateMeMenu).AddComponent<RateMeBtnLove>();
		Make("NoThanks", lRateMe.vRateMeMenu).AddComponent<RateMeBtnNoThanks>();
		Make("Feedback", lRateMe.vRateMeMenu).AddComponent<RateMeBtnFeedback>();
		Make("Back", lPanel2).AddComponent<BtnBack>().LevelName = "SceneMenu1";

		// Built first, then switched off with their children: Frame runs only scripts on active
		// objects, so nothing under a panel starts until something switches it on.
		lPanel1.SetActiveRecursively(false);
		lPanel2.SetActiveRecursively(false);
	}

	static void Level()
	{
		var lPlane = Make("Plane");
		// The plane and the exit get plain Collider components, so "enter" can hand them to
		// OnTriggerEnter.
		lPlane.AddComponent<Collider>();
		var lLab = lPlane.AddComponent<InGameGenLab>();
		var lPlayer = Make("First Person", null, 0, 1);
		var lMove = lPlayer.AddComponent<TapToMove>();
		var lFirstPerson = lPlayer.AddComponent<InGameFirstPerson>();
		Sound(lPlayer, "egg pickup", 1);
		var lFirst = Make("FirstCamera", lPlayer, 0, 2);
		// Tagged MainCamera and given to both InGameGenLab and TapToMove, so the three refer to
		// one Camera.
		lFirst.tag = "MainCamera";
		lLab.firstCamera = lMove.kFirstCamera = lFirst.AddComponent<Camera>();
		var lTop = Make("TopCamera", null, 0, 100);
		// Turned 90 degrees about X to look straight down from 100 up, and orthographic, so its
		// view size comes from orthographicSize and not from depth.
		lTop.transform.eulerAngles = new Vector3(90, 0, 0);
		lLab.topCamera = lTop.AddComponent<Camera>();
		lLab.topCamera.orthographic = true;
		// The fly camera is not tagged, so Camera.main never returns it.
		var lFly = Make("FlyCamera", null, 0, 60, -60).AddComponent<Camera>();
		lMove.kPlane = lPlane;
		lMove.kFlighCamera = lFly;
		lMove.kFirstPerson = lPlayer;
		lMove.kDestArrow = Make("DestArrow");
		lMove.kDestArrow.active = false;
		lLab.MapFlag = Make("MapFlag", null, 0, 11.5f);
		lLab.MapMe = Make("MapMe", null, 0, 11.5f);
		lLab.MapSol = Make("MapSol");
		lLab.CubeSol = Make("CubeSol");
		foreach (var n in new[] { "CubeNS", "CubeNW", "CubeN", "CubeNone", "CubeSNE" })
			Make(n, null, 0, lLab.CubeZPos).AddComponent<InGameCubesHide>();
		foreach (var n in new[] { "MapNS", "MapNW", "MapN", "MapNone", "MapSNE", "MapBackground" })
			Make(n, null, 0, 11);
		Make("ZZMap1").AddComponent<CombineChildren>();
		Make("ZZMap2").AddComponent<CombineChildren>();
		lLab.oExit = Make("Exit");
		lLab.oExit.AddComponent<Collider>();
		lLab.oExit.AddComponent<InGameExit>();
		// Three objects at their own heights: tree at 2, rock at 0.5, bush at 1.
		lLab.StatObj = new[] { Make("Tree", null, 0, 2), Make("Rock", null, 0, 0.5f), Make("Bush", null, 0, 1) };
		lLab.Eggs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			lLab.Eggs[i] = Make("Egg" + (i + 1));
			// Each egg is tagged InGameEgg and given a Collider, so "enter" can pass it to
			// OnTriggerEnter.
			lLab.Eggs[i].tag = "InGameEgg";
			lLab.Eggs[i].AddComponent<Collider>();
		}

		var lHud = Make("HUD");
		lFirstPerson.HUDEgg1 = Make("HUDEgg1", lHud);
		lFirstPerson.HUDEgg2 = Make("HUDEgg2", lHud);
		lFirstPerson.HUDEgg3 = Make("HUDEgg3", lHud);
		lLab.BtnSol = Make("BtnWayOut", lHud);
		lLab.BtnSol.AddComponent<InGameBtnWayOut>().vPlane = lPlane;
		var lPause = Make("BtnPause", lHud);
		lPause.AddComponent<InGameBtnPause>();
		var lMapButton = Make("BtnMap", lHud);
		var lMapPanel = Make("MapPanel");
		// The map button and the map panel's back button get the same cameras, buttons and panel.
		foreach (var b in new[] { lMapButton, Make("BtnMapBack", lMapPanel) })
		{
			var m = b.AddComponent<InGameBtnMap>();
			m.firstCam = lLab.firstCamera;
			m.flyCam = lFly;
			m.topCam = lLab.topCamera;
			m.vBtnExit = lPause;
			m.vBtnMap = lMapButton;
			m.vBtnSol = lLab.BtnSol;
			m.vPanelMap = lMapPanel;
		}

		var lSound = Make("Sound");
		lSound.AddComponent<AudioSource>();
		// The Sound object's AudioSource starts with no clip; the three clips last 2, 3 and 1 s.
		lSound.AddComponent<InGameSound>().vSounds = new[] { Clip("owl", 2), Clip("wind", 3), Clip("drip", 1) };
		var lMusic = Make("Music");
		Sound(lMusic, "level music", 600).Play();
		lMusic.AddComponent<SetMusicVolume>();
		Make("UpgradeMessage").AddComponent<ShowMsgUpgradePlease>();
	}
}
