// Does Unity's part for one scene, the hair salon, through the stand-in's host side: builds it, taps the Cut tool,
// drags the scissors across the strands, taps a colour and touches a strand, printing the strands after each step.
using System;
using UnityEngine;

static class Program
{
	static HairControl[] strands = new HairControl[3];

	static GameObject Make(string name, float x, float y, Sprite sprite)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>().sprite = sprite;
		return go;
	}

	/// <summary>
	/// Press and release need a frame each: the first frame sees the press begin and sends
	/// OnMouseDown, and the second sees it end and sends OnMouseUp.
	/// </summary>
	static void Tap(float x, float y)
	{
		Host.PointerAt(new Vector3(x, y, 0));
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	static void Print(string step)
	{
		Console.WriteLine("== " + step);
		foreach (HairControl strand in strands)
			Console.WriteLine("  " + strand.name + ": length " + strand.transform.localScale.y.ToString("F2") + ", colour " + strand.GetComponent<SpriteRenderer>().color);
	}

	static void Main()
	{
		Host.Reset();
		// Prefabs stay out of frames and physics; the fall's hairSample refers to the piece.
		GameObject piece = Host.Prefab("hair piece");
		piece.AddComponent<SpriteRenderer>().sprite = new Sprite("piece", 0.2f, 0.6f);
		GameObject fall = Host.Prefab("hair fall");
		fall.AddComponent<ParticleSystem>();
		fall.AddComponent<HairFall>().hairSample = piece;

		GameObject keo = Make("keo", 3, -2, new Sprite("scissors", 0.6f, 0.6f));
		// At z -1 the scissors win the press over the salon's box at z 0, which also holds (3,
		// -2), because hits are sorted by ascending z.
		keo.transform.position = new Vector3(3, -2, -1);
		keo.AddComponent<BoxCollider2D>();
		keo.AddComponent<Drag>();

		var manager = new GameObject("salon");
		manager.transform.position = new Vector3(0, 0.5f, 0);
		// Centred on (0, 0.5), the 8 x 6 box spans x -4..4 and y -2.5..3.5. It holds the strands
		// and the scissors but not the buttons at y -4.
		manager.AddComponent<BoxCollider2D>().size = new Vector2(8, 6);
		manager.AddComponent<AudioSource>();
		HairMakerManager hairMaker = manager.AddComponent<HairMakerManager>();
		hairMaker.useTouchZone = true;
		hairMaker.keo = keo;
		hairMaker.myParHairFall = fall;

		// With a top pivot, a strand placed at y 2 hangs down to y -1, so the drag along y 0 and
		// the touch at y 1.5 land on it.
		var hair = new Sprite("hair", 0.5f, 3, 0.5f, 1);
		for (int i = 0; i < 3; i++) strands[i] = Make("strand " + i, i - 1, 2, hair).AddComponent<HairControl>();

		var buttonSprite = new Sprite("button", 1, 1);
		GameObject cut = Make("Cut button", -3, -4, buttonSprite);
		cut.AddComponent<BoxCollider2D>();
		cut.AddComponent<ButtonHairItem>().myGameType = HairMakerManager.GAMETYPE.Cut;
		GameObject red = Make("Red button", -1.5f, -4, buttonSprite);
		red.AddComponent<BoxCollider2D>();
		ButtonHairItem dye = red.AddComponent<ButtonHairItem>();
		dye.myGameType = HairMakerManager.GAMETYPE.colorChange;
		dye.myColor = new Color(1, 0, 0);

		Host.Frame(2);
		Print("the salon opens");
		Tap(-3, -4);
		Print("tap Cut: tool " + HairMakerManager.gameType);

		Host.PointerAt(new Vector3(3, -2, 0));
		Host.Press();
		Host.Frame();
		// The press stays on the scissors, so each frame here sends them OnMouseDrag as the
		// pointer steps 0.1 to the left.
		for (float x = 1.6f; x >= -1.6f; x -= 0.1f)
		{
			Host.PointerAt(new Vector3(x, 0, 0));
			Host.Frame();
		}
		Host.Release();
		// Sixty frames of 0.02 s put 1.2 s on the clock.
		Host.Frame(60);
		Print("drag the scissors across the strands");

		Tap(-1.5f, -4);
		Print("tap the red button: tool " + HairMakerManager.gameType);
		Tap(0, 1.5f);
		Print("touch strand 1");
	}
}
