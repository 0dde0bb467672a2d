/*
 * Tests for the cleaning games. Dust is rubbed off or filled in under the held pointer, and a
 * checker brings out the next object once the dust is done. Soap spawns foam, water pops it, and
 * stains fade or grow while touched by tagged objects. The helpers build a 2 x 2 patch and rub
 * across it with the pointer held; each fact then steps frames and checks alpha, active flags and
 * positions.
 */
using UnityEngine;
using Xunit;

public class CleanTests : SceneTest
{
	static ClearDust Dust(float x, float y, GameObject checker)
	{
		// Each patch starts out clearable and tied to the given checker object; a fact switches
		// one to filling by changing canClear and canFill.
		ClearDust dust = Make("dust", x, y, 2, 2, false).AddComponent<ClearDust>();
		dust.canClear = true;
		dust.checker = checker;
		return dust;
	}

	// Rubs all over the 2 x 2 area at (x, y), row by row, and lets go.
	static void Rub(float x, float y)
	{
		Host.Press();
		// Seven rows 0.3 apart, from -0.9 to 0.9, are each crossed in 21 steps of 0.1 from -1 to
		// 1, with one frame per step. That makes 147 pointer positions over the patch.
		for (float row = -0.9f; row < 1; row += 0.3f)
			for (float column = -1; column < 1.05f; column += 0.1f)
			{
				PointerTo(x + column, y + row);
				Host.Frame();
			}
		// Release is followed by a frame so the patch can react to the end of the rub.
		Host.Release();
		Host.Frame();
	}

	/// <summary>
	/// Dust progress is read from the alpha of its sprite.
	/// </summary>
	static float Alpha(Component dust) { return dust.GetComponent<SpriteRenderer>().color.a; }

	[Fact]
	public void C1_RubbingTheDustOffBringsTheNextObjectAndWins()
	{
		GameObject checker = new GameObject("checker"), bin = Make("bin", 5, 5), spot = Make("spot", 0, -3, 1, 1, false), table = Make("table");
		GameObject win = Host.Prefab("win");
		win.tag = "fx";
		bin.SetActive(false);
		bin.AddComponent<Drag>();
		checkClearnDoneNNext next = checker.AddComponent<checkClearnDoneNNext>();
		next.myO = bin;
		next.newPos = spot.transform;
		ClearDust dust = Dust(0, 0, checker);
		dust.transform.parent = table.transform;
		dust.winEffect = win;
		dust.DelCheckerWhenEnd = true;
		Host.Frame();
		Rub(0, 0);
		Host.Frame(120);
		// After the rub and the wait, the dust reports done, and the bin appears at spot with its
		// Drag start point moved there. One win effect exists, and the parent table's collider is
		// off. The checker is switched off and parked at (-5, 0, 0), and the dust is hidden.
		Assert.True(dust.checkDone());
		Assert.True(bin.activeSelf);
		Assert.True(bin.transform.position == spot.transform.position);
		Assert.True(bin.GetComponent<Drag>().getStartPos() == spot.transform.position);
		Assert.Single(GameObject.FindGameObjectsWithTag("fx"));
		Assert.False(table.collider2D.enabled);
		Assert.False(checker.activeSelf);
		Assert.True(checker.transform.position == Vector3.left * 5);
		Assert.False(dust.gameObject.activeSelf);
		// A later OnShow call does not bring the bin back.
		bin.SetActive(false);
		next.OnShow();
		Assert.False(bin.activeSelf);
	}

	[Fact]
	public void DustFinishesOnlyWhenNearlyAllIsRubbedWithItsCheckerOn()
	{
		GameObject checker = new GameObject("checker");
		checker.SetActive(false);
		ClearDust dust = Dust(0, 0, checker), paint = Dust(0, -3, new GameObject("brush"));
		paint.canClear = false;
		paint.canFill = true;
		Host.Frame();
		Rub(0, 0);
		// With its checker off, the rub leaves the dust at full alpha.
		Assert.Equal(1, Alpha(dust));
		checker.SetActive(true);
		// A single sweep along the middle only partly clears it, so it is not done.
		Sweep(-1, 0, 1, 0);
		Host.Release();
		Host.Frame();
		Assert.InRange(Alpha(dust), 0.3f, 0.9f);
		Assert.False(dust.checkDone());
		// The fill patch goes the other way, ending at alpha 1 and done; its checker is a new
		// object, active from the start.
		Rub(0, -3);
		Assert.Equal(1, Alpha(paint));
		Assert.True(paint.checkDone());
	}

	[Fact]
	public void DustsSharingACheckerFinishTogetherAtTheirCount()
	{
		GameObject checker = new GameObject("checker"), bin = Make("bin", 5, 5), spot = new GameObject("spot");
		bin.SetActive(false);
		checkClearnDoneNNext next = checker.AddComponent<checkClearnDoneNNext>();
		next.myO = bin;
		next.newPos = spot.transform;
		// Both the next step and the add-in are set to count two dusts.
		next.numOfDust = checker.AddComponent<ClearnDustAddIn>().numOfDust = 2;
		ClearDust first = Dust(-3, 0, checker), second = Dust(3, 0, checker);
		ActiveOther after = new GameObject("after").AddComponent<ActiveOther>();
		after.ActiveIfDustClearn = true;
		after.myDust = second;
		GameObject shown = Shown(after);
		Host.Frame();
		Rub(-3, 0);
		// The first rubbed patch alone is not done, and the bin stays hidden. Rubbing the second
		// finishes them, shows the bin, and lets the ActiveOther that waits on it show its object.
		Assert.False(first.checkDone());
		Assert.False(bin.activeSelf);
		Rub(3, 0);
		Assert.True(second.checkDone());
		Assert.True(bin.activeSelf);
		Assert.True(shown.activeSelf);
	}

	[Fact]
	public void C2_SoapMakesFoamThatWaterPopsAndScrubbingFadesAStain()
	{
		// The soap rubs on the dirt, which carries the Dust tag. The water carries the WaterKill
		// tag, and the stain fades while it is touched.
		GameObject dirt = Make("dirt", 0, 0, 3, 3), soap = Make("soap", -4, 0, 0.5f, 0.5f), water = Make("water", -4, -3);
		GameObject left = Make("left", -1, 0, 1, 1, false), right = Make("right", 1, 0, 1, 1, false), foam = Host.Prefab("foam");
		GameObject stain = Make("stain", 0, -3, 2, 2), rainbow = new GameObject("rainbow"), cloud = new GameObject("cloud");
		dirt.tag = "Dust";
		water.tag = "WaterKill";
		foam.tag = "foam";
		foam.AddComponent<SpriteRenderer>().sprite = new Sprite("foam", 0.4f, 0.4f);
		foam.AddComponent<BoxCollider2D>();
		foam.AddComponent<DestroyWhenTouchTag>();
		soap.AddComponent<Drag>();
		water.AddComponent<Drag>();
		makeWhenTouchTag2 make = soap.AddComponent<makeWhenTouchTag2>();
		make.thing2Parents.AddRange(new[] { left.transform, right.transform });
		make.xaphongPrefab = foam;
		make.maxSpawn = 1;
		make.Dis = 0.3f;
		rainbow.SetActive(false);
		DestroyWhenTouchTag1 scrub = stain.AddComponent<DestroyWhenTouchTag1>();
		scrub.killStep = 0.05f;
		scrub.thing2ActiveOnDone = new[] { rainbow };
		scrub.thing2DisActiveOnDone = new[] { cloud };
		Host.Frame();
		// Dragging the soap across the dirt leaves two foam pieces under each of left and right.
		Sweep(-4, 0, -1.5f, 0, 1, 0);
		Host.Release();
		Host.Frame();
		Assert.Equal(2, left.transform.childCount);
		Assert.Equal(2, right.transform.childCount);
		// The water goes up, across and down onto the stain. All foam is gone, and the stain,
		// stepping by 0.05, is only part faded.
		Sweep(-4, -3, -4, 0, 2, 0, 0, -3, 1, -3);
		Assert.Empty(GameObject.FindGameObjectsWithTag("foam"));
		Assert.InRange(Look(stain).color.a, 0.3f, 0.9f);
		// Rubbing across the stain again finishes it: the stain is destroyed, rainbow is shown and
		// cloud is hidden.
		Sweep(1, -3, -1, -3, 1, -3);
		Host.Frame();
		Assert.True(stain == null);
		Assert.True(rainbow.activeSelf);
		Assert.False(cloud.activeSelf);
	}

	[Fact]
	public void AStainSetToGrowDoesSoWhileTouchedAndMayStay()
	{
		GameObject paint = Make("paint"), brush = Make("brush"), done = new GameObject("done");
		brush.tag = "WaterKill";
		done.SetActive(false);
		Look(paint).color = new Color(1, 1, 1, 0);
		DestroyWhenTouchTag1 grow = paint.AddComponent<DestroyWhenTouchTag1>();
		// GoToBIG with a negative step makes the alpha rise from 0. The WaterKill brush sits on
		// the stain at the origin, so it is touched without any pointer.
		grow.MyMode = DestroyWhenTouchTag1.mode.GoToBIG;
		grow.killStep = -0.1f;
		// With both flags off, the stain stays when it finishes.
		grow.JustDelOnMove = grow.DelThisOnDone = false;
		grow.thing2ActiveOnDone = new[] { done };
		Host.Frame(2);
		// Alpha is expected at 0.1 after two frames, and done is shown only later.
		Near(0.1f, Look(paint).color.a);
		Assert.False(done.activeSelf);
		Host.Frame(10);
		Assert.True(done.activeSelf);
		Assert.True(paint != null);
	}
}
