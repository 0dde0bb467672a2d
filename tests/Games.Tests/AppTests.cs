/*
 * Scene tests for the game's buttons, talking characters, music, level progress, scene changes,
 * ads and small display helpers. Each fact builds objects with the SceneTest helpers, steps the
 * host's frame loop, and feeds in taps, key presses and saved prefs. It then checks sprites,
 * sounds, active flags and the ad manager's recorded state. Facts that run more than one scene
 * call Host.Reset between them, so objects from the first scene are gone before the second is
 * checked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
	/// <summary>
	/// Every GameManager here sits on an object that also has an AudioSource, and the music checks
	/// read it through gm.audio.
	/// </summary>
	static GameManager Manager()
	{
		var music = new GameObject("music");
		music.AddComponent<AudioSource>();
		return music.AddComponent<GameManager>();
	}

	// A dress-up button at (x, 0) with two outfits for a doll at (3, 0).
	static ButtonDressUp Dresser(float x)
	{
		ButtonDressUp dress = Make("button", x, 0).AddComponent<ButtonDressUp>();
		dress.dressTarget = Look(Make("doll", 3, 0, 1, 1, false));
		dress.dresses = new[] { new Sprite("red", 1, 1), new Sprite("blue", 1, 1) };
		dress.effecttemp = Host.Prefab("sparkle");
		return dress;
	}

	[Fact]
	public void D1_TappingCyclesOutfitsThatFlyOntoTheDoll()
	{
		GameObject hat = Make("hat", 3, 1, 1, 1, false), scarf = Make("scarf", 3, -1, 1, 1, false);
		Look(hat).enabled = false;
		ButtonDressUp dress = Dresser(-3);
		dress.sound = Clip("swish");
		dress.thing2Show = new[] { Look(hat) };
		dress.thing2Hide = new[] { Look(scarf) };
		Host.Frame();
		Tap(-3, 0);
		Host.Frame(10);
		// Part way through the flight, an object named "temp" must be between the button at x -3
		// and the doll at x 3, within 2.5 of the middle.
		Assert.InRange(GameObject.Find("temp").transform.position.x, -2.5f, 2.5f);
		Host.Frame(50);
		// Once the flight ends, the first outfit is on the doll, the hat is shown, the scarf is
		// hidden, and the swish has sounded exactly once.
		Assert.Same(dress.dresses[0], dress.dressTarget.sprite);
		Assert.True(Look(hat).enabled);
		Assert.False(Look(scarf).enabled);
		Assert.Same(dress.sound, Assert.Single(Host.Sounded));
		// Each further tap moves on to the next outfit and wraps: the second tap gives dresses[1],
		// and the third gives dresses[2 % 2], which is dresses[0].
		for (int i = 1; i < 3; i++)
		{
			Tap(-3, 0);
			Host.Frame(60);
			Assert.Same(dress.dresses[i % 2], dress.dressTarget.sprite);
		}
	}

	[Fact]
	public void D2_TheEndButtonShowsTheEndMenusOnlyWhenConnected()
	{
		// Runs once online and once offline, each from a reset scene with the banner marked as
		// shown.
		foreach (bool connected in new[] { true, false })
		{
			Host.Reset();
			MyAdsManager.BannerShown = true;
			GameObject menu1 = new GameObject("menu1"), menu2 = new GameObject("menu2");
			new GameObject("LoadAdsApp").AddComponent<TestConnect>().Connected = connected;
			FullScreen camera = new GameObject("CameraP").AddComponent<FullScreen>();
			menu1.SetActive(false);
			menu2.SetActive(false);
			ButtonDressUp dress = Dresser(0);
			dress.isEnd = true;
			dress.useFly = false;
			dress.menu1 = menu1;
			dress.menu2 = menu2;
			Host.Frame();
			Tap(0, 0);
			// Checked straight after the tap with no further frame. Online, the banner is hidden,
			// the camera stops leaving room for it and both menus open. Offline, all three stay as
			// they were. The outfit changes either way, and at once, since flying is off.
			Assert.Equal(!connected, MyAdsManager.BannerShown);
			Assert.Equal(!connected, camera.EnableBanner);
			Assert.Equal(connected, menu1.activeSelf && menu2.activeSelf);
			Assert.Same(dress.dresses[0], dress.dressTarget.sprite);
		}
	}

	[Fact]
	public void S1_ACharacterMovesInSaysItsLineAndMovesOut()
	{
		GameManager gm = Manager();
		GameObject parrot = new GameObject("parrot"), next = new GameObject("next");
		next.SetActive(false);
		Animator beak = parrot.AddComponent<Animator>();
		PopUpSay say = parrot.AddComponent<PopUpSay>();
		say.changeBackground = say.startMove = say.endMove = say.delOnDone = true;
		say.soundBackground = Clip("jungle", 60);
		say.clip = Clip("hello", 1);
		say.delayTime = 1;
		say.nextThing = next;
		// Early on, the background clip has been handed to the manager and the parrot starts off
		// to the right. It then slides in to the origin.
		Host.Frame(2);
		Assert.Same(say.soundBackground, gm.audio.clip);
		Assert.True(parrot.transform.position.x > 2);
		Host.Frame(50);
		Assert.True(parrot.transform.position == Vector3.zero);
		// While the line plays, the animator's stage is 1. Afterwards it drops back to 0, the next
		// object appears later, and the parrot leaves to the left and is deleted.
		Assert.Equal(1, beak.GetInteger("stage"));
		Assert.True(parrot.audio.isPlaying);
		Host.Frame(60);
		Assert.Equal(0, beak.GetInteger("stage"));
		Assert.False(next.activeSelf);
		Host.Frame(95);
		Assert.True(next.activeSelf);
		Assert.True(parrot.transform.position.x < 0);
		Host.Frame(110);
		Assert.True(parrot == null);
	}

	[Fact]
	public void S2_MusicChangesAndPausesCheersPlayAndStackedSoundsWait()
	{
		GameManager gm = Manager();
		gm.backMusic = new[] { Clip("day", 60), Clip("night", 60) };
		gm.Au_good = new[] { Clip("yay", 0.7f) };
		gm.Au_bad = new[] { Clip("oops", 0.3f) };
		Host.Frame();
		gm.changeBackGround(1);
		Assert.Same(gm.backMusic[1], gm.audio.clip);
		// PauseSound and PlaySound are static and act on the manager built above.
		GameManager.PauseSound();
		Assert.False(gm.audio.isPlaying);
		GameManager.PlaySound();
		Assert.True(gm.audio.isPlaying);
		GameManager.PlayGood();
		// getSoundLength gives the length of the cheer played last, 0.7 and then 0.3. Both clips
		// are recorded in Host.Sounded in the order they played.
		Near(0.7f, GameManager.getSoundLength());
		GameManager.PlayBad();
		Near(0.3f, GameManager.getSoundLength());
		Assert.Equal(new[] { gm.Au_good[0], gm.Au_bad[0] }, Host.Sounded);
		AudioClip knock = Clip("knock");
		new GameObject("a").AddComponent<SoundStackPlay>().myAu = knock;
		new GameObject("b").AddComponent<SoundStackPlay>().myAu = knock;
		// Two players of the same clip started together add only one entry, so the count goes from
		// 2 to 3. A third player started later adds the fourth.
		Host.Frame();
		Assert.Equal(3, Host.Sounded.Count);
		Host.Frame(26);
		new GameObject("c").AddComponent<SoundStackPlay>().myAu = knock;
		Host.Frame();
		Assert.Equal(4, Host.Sounded.Count);
	}

	[Fact]
	public void V1_FinishingUnlocksALevelKeptAcrossRunsAndLockedLevelsAreGrey()
	{
		// Tapping finish stores level 2, and tapping replay afterwards with level 1 must not lower
		// it.
		Make("finish").AddComponent<UpdateLevel>().LevelToUnlock = 2;
		Make("replay", 3, 0).AddComponent<UpdateLevel>().LevelToUnlock = 1;
		Host.Frame();
		Tap(0, 0);
		Tap(3, 0);
		// The prefs folder is set again before the read, and the saved level is expected to still
		// be 2.
		Host.PrefsFolder = Host.PrefsFolder;
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Host.Reset();
		GameObject two = Make("two", -2, 0), three = Make("three", 2, 0), padlock = Make("padlock", 2, 0, 1, 1, false);
		padlock.transform.parent = three.transform;
		two.AddComponent<LoadLevelChoose>().myLevel = 2;
		three.AddComponent<LoadLevelChoose>().myLevel = 3;
		// With the saved level at 2, level two is white with its collider on. Level three is grey,
		// its padlock child is grey too, and its collider is off so it cannot be tapped.
		Host.Frame();
		Assert.Equal(Color.white, Look(two).color);
		Assert.True(two.collider2D.enabled);
		Assert.Equal(Color.gray, Look(three).color);
		Assert.Equal(Color.gray, Look(padlock).color);
		Assert.False(three.collider2D.enabled);
	}

	[Fact]
	public void V2_NextScenePulsesClearsAndLoadsItsLevelKeepingKeptObjects()
	{
		// Only keeper carries DontDestroyObject; spark is marked only by its "par" tag, and junk
		// only by being listed in thing2Destroy.
		GameObject door = Make("door"), spark = new GameObject("spark"), junk = new GameObject("junk"), keeper = new GameObject("keeper"), other = new GameObject("other");
		spark.tag = "par";
		keeper.AddComponent<DontDestroyObject>();
		nextScene next = door.AddComponent<nextScene>();
		next.nameLever = "Garden";
		next.DelayTime = 0.5f;
		next.thing2Destroy = new[] { junk };
		// Part way through, the door is pulsing larger and no level has loaded yet. Later the
		// level is Garden, and since LoadLevel clears every object not kept, all but keeper are
		// gone.
		Host.Frame(40);
		Assert.True(door.transform.localScale.x > 1.01f);
		Assert.Null(Application.loadedLevelName);
		Host.Frame(40);
		Assert.Equal("Garden", Application.loadedLevelName);
		Assert.True(spark == null && junk == null && door == null && other == null);
		Assert.True(keeper != null);
		Host.Reset();
		door = Make("door");
		next = door.AddComponent<nextScene>();
		next.nameLever = "Garden";
		// Without autoplay, a tap starts the change. With useLoad set, the Loading level is loaded
		// and the real name is left in GameManager.nextLevelname.
		next.autoPlay = false;
		next.useLoad = true;
		Host.Frame();
		Tap(0, 0);
		// The tapped door is raised to sorting order 10.
		Assert.Equal(10, Look(door).sortingOrder);
		Host.Frame(60);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Garden", GameManager.nextLevelname);
	}

	[Fact]
	public void A1_ScenesAndDialogsShowAndHideTheBannerAndTheGameQuits()
	{
		BannerControl banner = new GameObject("banner").AddComponent<BannerControl>();
		// With both flags on, the banner shows and one interstitial is asked for at start.
		banner.showBanner = banner.showInterstitial = true;
		Host.Frame();
		Assert.True(MyAdsManager.BannerShown);
		Assert.Equal(1, MyAdsManager.InterstitialsAsked);
		GameObject dialog = new GameObject("dialog");
		dialog.AddComponent<DialogExitAddon>();
		Host.Frame();
		Assert.False(MyAdsManager.BannerShown);
		// Escape closes the dialog, and the banner comes back.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(dialog == null);
		Assert.True(MyAdsManager.BannerShown);
		GameManager gm = Manager();
		gm.QuitDialog = Host.Prefab("quit");
		gm.QuitDialog.tag = "quit";
		Make("exit").AddComponent<ExitClick>();
		Host.Frame();
		Assert.False(MyAdsManager.BannerShown);
		// Asking twice still leaves a single quit dialog, and a tap at the origin then ends in a
		// quit request.
		gm.showQuitDialog();
		gm.showQuitDialog();
		Assert.Single(GameObject.FindGameObjectsWithTag("quit"));
		Tap(0, 0);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void M1_LayersAreSetObjectsExpireAndTheCameraTakesItsAspect()
	{
		GameObject sign = Make("sign", 0, 0, 1, 1, false), spark = new GameObject("spark"), label = Make("label", 0, 0, 1, 1, false), puff = new GameObject("puff");
		// sort only sets a sorting order, and life only expires, after 0.5 seconds.
		SortingLayer sort = sign.AddComponent<SortingLayer>(), life = spark.AddComponent<SortingLayer>();
		sort.IsSortLayer = life.IsDestroy = true;
		sort.layer = 5;
		life.timeLife = 0.5f;
		setLayer set = label.AddComponent<setLayer>();
		set.LayerSort = 7;
		set.LayerName = "gameGUI";
		puff.AddComponent<AutoDestroy>().timeToDestroy = 0.1f;
		new GameObject("fit").AddComponent<CamareAutoFull>().myAspect = 2;
		new GameObject("vector").AddComponent<TestVector>();
		// Console output is captured for these frames so that TestVector's logged line can be
		// checked.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		Host.Frame(10);
		Console.SetOut(console);
		Assert.Equal(5, Look(sign).sortingOrder);
		Assert.Equal(7, Look(label).sortingOrder);
		Assert.Equal("gameGUI", Look(label).sortingLayerName);
		// By now puff, with its 0.1 seconds, is gone, while spark, with 0.5 seconds, lasts until
		// the later frames.
		Assert.True(puff == null);
		Assert.True(spark != null);
		// CamareAutoFull has given the main camera its myAspect value.
		Assert.Equal(2, Camera.main.aspect);
		Assert.Contains("(1.0, 1.0, 0.0), mai:1.41", log.ToString());
		Host.Frame(20);
		Assert.True(spark == null);
	}
}
