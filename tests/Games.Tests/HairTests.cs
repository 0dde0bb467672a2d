/*
 * Checks the hair salon mini-game. HairMakerManager keeps the current tool, colour, texture, touch
 * object, effect, sound and particle list in static fields that every component reads. Salon sets
 * up a touch zone, scissors and three strands, and it resets the static tool and sound because
 * they would otherwise carry over from earlier tests. The tests then drive the tools through taps,
 * sweeps and pointer presses. They measure strand length as the localScale.y of each strand, where
 * 1 is full length.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using GAMETYPE = HairMakerManager.GAMETYPE;

public class HairTests : SceneTest
{
	/// <summary>
	/// These three fields are set by Salon, so every test has to call Salon before it uses them.
	/// </summary>
	HairMakerManager manager;
	GameObject keo;
	HairControl[] strands;

	// A touch zone from (-4, -2.5) to (4, 3.5), scissors at (3, -1) and three strands, 3 long, hanging from y = 2.
	void Salon()
	{
		// The static game type and touch sound outlive a test, so both are cleared here before the
		// scene is built.
		HairMakerManager.gameType = GAMETYPE.nope;
		HairMakerManager.touchSound = null;
		keo = Make("keo", 3, -1, 0.6f, 0.6f);
		// The scissors sit at z = -1, in front of the strands at z = 0.
		keo.transform.position = new Vector3(3, -1, -1);
		keo.AddComponent<Drag>();
		var zone = new GameObject("salon");
		zone.transform.position = new Vector3(0, 0.5f, 0);
		zone.AddComponent<BoxCollider2D>().size = new Vector2(8, 6);
		zone.AddComponent<AudioSource>();
		manager = zone.AddComponent<HairMakerManager>();
		manager.useTouchZone = true;
		manager.keo = keo;
		manager.myParHairFall = Host.Prefab("fall");
		manager.myParHairFall.AddComponent<ParticleSystem>();
		strands = new[] { Strand(-1), Strand(0), Strand(1) };
	}

	static HairControl Strand(float x)
	{
		var strand = new GameObject("strand");
		strand.transform.position = new Vector3(x, 2, 0);
		// A 0.5 by 3 sprite with pivot (0.5, 1), so the strand hangs down 3 units from its top at
		// y = 2.
		strand.AddComponent<SpriteRenderer>().sprite = new Sprite("hair", 0.5f, 3, 0.5f, 1);
		return strand.AddComponent<HairControl>();
	}

	static ButtonHairItem Button(float x, float y, GAMETYPE type)
	{
		ButtonHairItem button = Make("button", x, y).AddComponent<ButtonHairItem>();
		button.myGameType = type;
		return button;
	}

	/// <summary>
	/// Length reads scale, not world size, so 1 means the strand is uncut.
	/// </summary>
	float Length(int strand) { return strands[strand].transform.localScale.y; }
	SpriteRenderer Look(int strand) { return strands[strand].GetComponent<SpriteRenderer>(); }

	[Fact]
	public void H1_TappingAToolButtonChoosesTheTool()
	{
		Salon();
		GameObject openScissors = new GameObject("open scissors"), brush = new GameObject("brush"), sparkle = Host.Prefab("sparkle");
		ButtonHairItem cut = Button(-3, -4, GAMETYPE.Cut), dye = Button(-1.5f, -4, GAMETYPE.colorChange);
		cut.myTouchObject = openScissors;
		var curls = new Sprite("curls", 1, 1);
		AudioClip sound = Clip("brush");
		dye.myColor = new Color(1, 0, 0, 0.2f);
		dye.myTexture = curls;
		dye.myTouchObject = brush;
		dye.myEffectTouch = sparkle;
		dye.myTouchSound = sound;
		Host.Frame();
		Tap(-3, -4);
		Assert.Equal(GAMETYPE.Cut, HairMakerManager.gameType);
		// The chosen button's collider is off, so it cannot be chosen again while it is selected.
		Assert.False(cut.collider2D.enabled);
		Host.Frame(49);
		// The test expects the button to reach y = -3.3 after 50 frames and to settle at -3.6
		// after 50 more.
		Near(-3.3f, cut.transform.position.y);
		Host.Frame(50);
		Near(-3.6f, cut.transform.position.y);
		// The cut tool's touch object is switched on here so the test can show that choosing
		// another tool hides it.
		openScissors.SetActive(true);

		Tap(-1.5f, -4);
		Assert.Equal(GAMETYPE.colorChange, HairMakerManager.gameType);
		// The button's colour had alpha 0.2, but the manager is expected to store it with alpha 1.
		Assert.Equal(new Color(1, 0, 0, 1), HairMakerManager.myColor);
		Assert.Same(curls, HairMakerManager.myText);
		Assert.Same(brush, HairMakerManager.objectOnTouch);
		Assert.Same(sparkle, HairMakerManager.effectOnTouch);
		Assert.Same(sound, HairMakerManager.touchSound);
		Assert.Same(sound, manager.audio.clip);
		Assert.False(openScissors.activeSelf);
	}

	[Fact]
	public void H2_ScissorsCutTheStrandsTheyTouchAndHairFalls()
	{
		Salon();
		GameObject piece = Host.Prefab("piece");
		piece.tag = "piece";
		manager.myParHairFall.tag = "fall";
		manager.myParHairFall.AddComponent<HairFall>().hairSample = piece;
		HairMakerManager.gameType = GAMETYPE.Cut;
		Host.Frame();
		// The sweep starts at the scissors so that the Drag picks them up, then draws them across
		// all three strands.
		Sweep(3, -1, 1.5f, 0, -1.5f, 0);
		for (int i = 0; i < 3; i++) Near(0.5f, Length(i));
		// A single hair-fall effect is expected for the cut, and it spawns one falling piece per
		// strand cut.
		GameObject fall = Assert.Single(GameObject.FindGameObjectsWithTag("fall"));
		GameObject[] pieces = GameObject.FindGameObjectsWithTag("piece");
		Assert.Equal(3, pieces.Length);
		Host.Frame(25);
		Assert.All(pieces, p => Assert.True(p.transform.position.y < fall.transform.position.y - 1));
		Host.Frame(30);
		// By 55 frames after the cut, every falling piece is expected to have been destroyed.
		Assert.Empty(GameObject.FindGameObjectsWithTag("piece"));
	}

	[Fact]
	public void CutNeverGoesBelowATenthAndNeverOutsideTheTouchZone()
	{
		Salon();
		// x = 5 lies outside the touch zone, which spans x from -4 to 4, so scissors there must
		// leave this strand untouched.
		HairControl outside = Strand(5);
		HairMakerManager.gameType = GAMETYPE.Cut;
		keo.transform.position = new Vector3(5, 1, -1);
		Host.Frame(3);
		Near(1, outside.transform.localScale.y);
		keo.transform.position = new Vector3(0, 1.5f, -1);
		Host.Frame(2);
		// The scissors at y = 1.5 sit near the top of the middle strand, but its length is
		// expected to stop at the 0.1 floor.
		Near(0.1f, Length(1));
	}

	[Fact]
	public void H3_RestoreAndLongerItemsGrowHairBackUpToFullLength()
	{
		Salon();
		HairMakerManager.gameType = GAMETYPE.Cut;
		keo.transform.position = new Vector3(0, 0, -1);
		Host.Frame(2);
		Near(0.5f, Length(1));
		keo.transform.position = new Vector3(3, -1, -1);
		HairMakerManager.gameType = GAMETYPE.Restore;
		// Each Restore tap on the strand is expected to add 0.1 of length. One tap takes it from
		// 0.5 to 0.6.
		Tap(0, 1.8f);
		Host.Frame(60);
		Near(0.6f, Length(1));
		GameObject lotion = Make("lotion", 3, 3);
		lotion.tag = "Longer";
		Host.Frame();
		// The Longer item is placed over the strand and adds another 0.1, bringing it to 0.7.
		lotion.transform.position = new Vector3(0, 1, 0);
		Host.Frame(60);
		Near(0.7f, Length(1));
		// Four more taps would reach 1.1, but the length is expected to stop at full, 1.
		for (int i = 0; i < 4; i++) Tap(0, 1.8f);
		Host.Frame(60);
		Near(1, Length(1));
	}

	[Fact]
	public void H4_DyeAndStyleToolsAndItemsChangeTheTouchedStrand()
	{
		Salon();
		var curls = new Sprite("curls", 1, 1);
		var waves = new Sprite("waves", 1, 1);
		manager.Text1input = curls;
		// The touch zone is switched off here, so tool taps apply straight to the strand under the
		// pointer.
		manager.useTouchZone = false;
		Host.Frame();
		HairMakerManager.gameType = GAMETYPE.colorChange;
		HairMakerManager.myColor = new Color(1, 0, 0);
		Tap(-1, 1.5f);
		Assert.Equal(new Color(1, 0, 0), Look(0).color);
		// Only the strand that was tapped changes colour; its neighbour stays white.
		Assert.Equal(Color.white, Look(1).color);
		HairMakerManager.gameType = GAMETYPE.textureChange;
		HairMakerManager.myText = waves;
		Tap(0, 1.5f);
		Assert.Same(waves, Look(1).sprite);

		HairMakerManager.gameType = GAMETYPE.nope;
		GameObject dye = Make("dye", -1, 1.5f, 0.5f, 0.5f), curler = Make("curler", 1, 1.5f, 0.5f, 0.5f);
		dye.tag = "ChangeColor";
		curler.tag = "T1";
		dye.AddComponent<ItemPlay>().myColor = new Color(0, 0, 1);
		dye.GetComponent<ItemPlay>().touchPar = curler.AddComponent<ItemPlay>().touchPar = Host.Prefab("sparkle");
		// Items tagged ChangeColor or T1 act on the strand they are held over. The dye applies its
		// own colour, and T1 applies the manager's Text1input sprite.
		PointerTo(-1, 1.3f);
		Host.Frame(3);
		Assert.Equal(new Color(0, 0, 1), Look(0).color);
		PointerTo(1.2f, 1.3f);
		Host.Frame(3);
		Assert.Same(curls, Look(2).sprite);
		var drops = new GameObject("dye drops");
		drops.AddComponent<ParticleSystem>();
		drops.AddComponent<ChangeColorPartical>();
		Host.Frame(2);
		// The particle system is expected to take the last colour that was applied, here the dye
		// item's blue.
		Assert.Equal(new Color(0, 0, 1), drops.GetComponent<ParticleSystem>().startColor);
	}

	[Fact]
	public void H5_WindSwaysStrandsAndStraightStretchesThemTowardTheFinger()
	{
		Salon();
		HairMakerManager.gameType = GAMETYPE.Wind;
		PointerTo(2, 2.5f);
		Host.Press();
		var tilts = new HashSet<float>();
		for (int i = 0; i < 6; i++)
		{
			Host.Frame();
			// The x tilt is rounded and collected, so the test can expect the sway to alternate
			// between exactly 0 and 20 degrees.
			tilts.Add(System.MathF.Round(strands[1].transform.rotation.eulerAngles.x));
		}
		// 14.04 degrees is atan(0.5 / 2), the angle from the strand's top at (0, 2) to the finger
		// at (2, 2.5).
		Near(14.04f, strands[1].transform.rotation.eulerAngles.z);
		Assert.Equal(new HashSet<float> { 0, 20 }, tilts);

		Host.Release();
		Host.Frame();
		HairMakerManager.gameType = GAMETYPE.Straight;
		PointerTo(0.3f, 1.8f);
		Host.Press();
		Host.Frame(2);
		Near(1.1f, Length(1));
		// 56.31 degrees is atan(0.3 / 0.2), matching the finger's offset of (0.3, -0.2) from the
		// strand's top.
		Near(56.31f, strands[1].transform.rotation.eulerAngles.z);
		// Strand 2 is not under the finger, so it is expected to stay at full length.
		Near(1, Length(2));
		Host.Release();
		Host.Frame(80);
		// Once the finger is released, the stretched strand is expected to go back to length 1
		// within 80 frames.
		Near(1, Length(1));
	}

	[Fact]
	public void H6_WashAndSparkleMakeAtMostTwoHundredParticles()
	{
		Salon();
		var sparkles = new GameObject("sparkles");
		manager.XPParentInput = sparkles.transform;
		manager.myParXP = Host.Prefab("xp");
		manager.myParWater = Host.Prefab("drop");
		Host.Frame();
		HairMakerManager.gameType = GAMETYPE.SpawnXP;
		Tap(0, 1.5f);
		// One SpawnXP tap is expected to parent one particle under XPParentInput.
		Assert.Equal(1, sparkles.transform.childCount);
		PointerTo(0, 1.5f);
		Host.Press();
		Host.Frame(250);
		Host.Release();
		Host.Frame();
		// Holding for 250 frames is expected to spawn no more than 200 particles, which is the cap
		// on allPar.
		Assert.Equal(200, HairMakerManager.allPar.Count);
		Object.Destroy(sparkles.transform.GetChild(0).gameObject);
		Host.Frame(2);
		// Destroying one particle elsewhere is expected to remove it from allPar as well.
		Assert.Equal(199, HairMakerManager.allPar.Count);
		HairMakerManager.KillAllPar();
		Host.Frame();
		Assert.Empty(HairMakerManager.allPar);
		Assert.Equal(0, sparkles.transform.childCount);

		HairMakerManager.gameType = GAMETYPE.WaterWash;
		Host.Press();
		Host.Frame(300);
		Assert.True(strands[1].transform.childCount > 0);
		// Wash drops are expected to be parented under the strands, and allPar is expected to
		// count exactly those drops.
		Assert.Equal(HairMakerManager.allPar.Count, strands.Sum(s => s.transform.childCount));
	}

	[Fact]
	public void H7_TheCustomerSaysOneLineAtATime()
	{
		Salon();
		var customer = new GameObject("customer");
		customer.AddComponent<AudioSource>();
		Animator face = customer.AddComponent<Animator>();
		SoundSay say = customer.AddComponent<SoundSay>();
		AudioClip line = Clip("hello");
		say.sayThings = new[] { line };
		manager.mySay = say;
		HairMakerManager.gameType = GAMETYPE.Cut;
		// The loop waits up to 3000 frames for the customer to start speaking while the cut tool
		// is active.
		for (int i = 0; i < 3000 && !say.isSay(); i++) Host.Frame();
		HairMakerManager.gameType = GAMETYPE.nope;
		Assert.Equal(1, face.GetInteger("stage"));
		Assert.Same(line, customer.audio.clip);
		say.sayThings = new[] { Clip("bye") };
		// A second Say while a line is still playing is expected to leave the current clip in
		// place.
		say.Say();
		Assert.Same(line, customer.audio.clip);
		Host.Frame(26);
		Assert.False(say.isSay());
		// When the line ends, the animator stage is expected to return to 0.
		Assert.Equal(0, face.GetInteger("stage"));
	}
}
