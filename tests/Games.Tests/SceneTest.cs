using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its own scene from a reset, with PlayerPrefs in a folder of its own and no banner showing.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		// A fresh temporary folder per test, so saved prefs never carry over.
		Host.PrefsFolder = Directory.CreateTempSubdirectory().FullName;
		MyAdsManager.BannerShown = false;
		MyAdsManager.InterstitialsAsked = 0;
	}

	// A sprite object of width x height world units, with a box collider unless told otherwise.
	protected static GameObject Make(string name, float x = 0, float y = 0, float width = 1, float height = 1, bool collider = true)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
		if (collider) go.AddComponent<BoxCollider2D>();
		return go;
	}

	protected static SpriteRenderer Look(GameObject go) { return go.GetComponent<SpriteRenderer>(); }
	protected static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }
	protected static void PointerTo(float x, float y) { Host.PointerAt(new Vector3(x, y, 0)); }

	/// <summary>
	/// Takes two frames: one pressed, one released.
	/// </summary>
	protected static void Tap(float x, float y)
	{
		PointerTo(x, y);
		Host.Press();
		Host.Frame();
		Host.Release();
		Host.Frame();
	}

	// Presses at the first point and moves through the others, ten frames a leg, still holding.
	protected static void Sweep(params float[] points)
	{
		PointerTo(points[0], points[1]);
		Host.Press();
		Host.Frame();
		for (int i = 2; i + 1 < points.Length; i += 2)
			for (int step = 1; step <= 10; step++)
			{
				// Ten even steps per leg, e.g. from (3, -1) to (1.5, 0) step 5 is (2.25, -0.5).
				PointerTo(points[i - 2] + (points[i] - points[i - 2]) * step / 10, points[i - 1] + (points[i + 1] - points[i - 1]) * step / 10);
				Host.Frame();
			}
	}

	/// <summary>
	/// Equal to two decimal places, so 14.04 matches 14.036.
	/// </summary>
	protected static void Near(float expected, float actual) { Assert.Equal(expected, actual, 2); }

	// A hidden object that the ActiveOther shows when it acts.
	protected static GameObject Shown(ActiveOther other)
	{
		var shown = new GameObject("shown");
		shown.SetActive(false);
		other.thing2controls = new[] { shown };
		other.action2controls = new[] { ActiveOther.ACTIVEMODE.ACTIVE };
		return shown;
	}
}
