/*
 * Tests for dragging: objects follow the pointer and slide back on release. A drop on a target
 * found by collider or by tag runs an action, such as setting an animator stage, showing a child
 * or hiding a sprite. Hints pulse, darken or point at the target until they are used. Each fact
 * drags with Sweep between points, lets go, steps frames, and checks positions, colliders, sprites
 * and active flags.
 */
using UnityEngine;
using Xunit;

public class DragTests : SceneTest
{
	[Fact]
	public void G1_ADraggedObjectFollowsThePointerAndSlidesBack()
	{
		GameObject toy = Make("toy"), ball = Make("ball", 0, 3);
		toy.AddComponent<Drag>();
		SpriteRenderer look = Look(ball);
		Sprite rest = look.sprite, held = new Sprite("held", 1, 1);
		Drag_v2 drag = ball.AddComponent<Drag_v2>();
		// With these flags the sprite swaps to held while dragging, and the collider behaves as
		// checked below.
		drag.colJustInDrop = drag.changeSpriteOnDrag = true;
		drag.newSprite = held;
		Host.Frame();
		Sweep(0, 0, 2, 1);
		// While held, the toy sits exactly at the pointer. A few frames after release it is
		// between the start and the drop point, and later it is back at the origin.
		Assert.True(toy.transform.position == new Vector3(2, 1, 0));
		Host.Release();
		Host.Frame(5);
		Assert.InRange(toy.transform.position.x, 0.1f, 1.9f);
		Host.Frame(20);
		Assert.True(toy.transform.position == Vector3.zero);

		Sweep(0, 3, 2, 3);
		// While dragged, the ball's collider is off and the held sprite shows. On release the
		// collider is on for one frame and off while sliding back to (0, 3). It then comes on
		// again with the resting sprite.
		Assert.False(ball.collider2D.enabled);
		Assert.Same(held, look.sprite);
		Host.Release();
		Host.Frame();
		Assert.True(ball.collider2D.enabled);
		Host.Frame(5);
		Assert.False(ball.collider2D.enabled);
		Host.Frame(30);
		Assert.True(ball.transform.position == new Vector3(0, 3, 0));
		Assert.True(ball.collider2D.enabled);
		Assert.Same(rest, look.sprite);
	}

	[Fact]
	public void G2_DroppingOnTheTargetRunsItsActionAndComesBackLater()
	{
		GameObject bowl = Make("bowl", 3, 0), food = Make("food"), button = Make("button", -3, 3);
		GameObject eating = new GameObject("eating"), sparkle = Host.Prefab("sparkle"), crumb = new GameObject("crumb");
		crumb.transform.parent = food.transform;
		// Because it is tagged ButtonItem, the button's collider is expected to turn off while the
		// action runs.
		button.tag = "ButtonItem";
		sparkle.tag = "fx";
		food.AddComponent<Drag>();
		DragNPlayObject play = food.AddComponent<DragNPlayObject>();
		play.target = bowl.collider2D;
		play.onTargetAction = eating;
		play.disableButtonsOnAction = true;
		play.winSound = Clip("yum");
		play.winEffect = sparkle;
		Host.Frame();
		Assert.False(eating.activeSelf);
		// Reaching the bowl during the drag, before release, starts the action. Eating turns on,
		// the food is hidden and untouchable, the buttons go off, and the sound and one sparkle
		// appear.
		Sweep(0, 0, 3, 0);
		Assert.True(eating.activeSelf);
		Assert.False(Look(food).enabled);
		Assert.False(food.collider2D.enabled);
		Assert.False(button.collider2D.enabled);
		Assert.Contains(play.winSound, Host.Sounded);
		Assert.Single(GameObject.FindGameObjectsWithTag("fx"));
		Host.Release();
		// Later all of it is undone: eating is off, and the food is shown again at the origin with
		// its crumb child active. The button is on again.
		Host.Frame(155);
		Assert.False(eating.activeSelf);
		Assert.True(Look(food).enabled);
		Assert.True(food.collider2D.enabled);
		Assert.True(button.collider2D.enabled);
		Assert.True(crumb.activeSelf);
		Assert.True(food.transform.position == Vector3.zero);
	}

	[Fact]
	public void DragNPlayObjectFindsItsTargetByTagOrColliderAndStaysOrGoes()
	{
		GameObject cat = Make("cat", 3, 0), box = Make("box", 3, 3), open = new GameObject("open box");
		GameObject fish = Make("fish"), key = Make("key", 0, 3);
		cat.tag = "Pet";
		open.transform.parent = box.transform;
		open.SetActive(false);
		Animator mood = cat.AddComponent<Animator>();
		fish.AddComponent<Drag>();
		key.AddComponent<Drag>();
		DragNPlayObject feed = fish.AddComponent<DragNPlayObject>(), unlock = key.AddComponent<DragNPlayObject>();
		// feed finds its target by the Pet tag and sets the cat's animator stage to 2. unlock uses
		// the box's collider, hides the box sprite and shows the box's child.
		feed.targetmode = DragNPlayObject.TargetMode.BYTAG;
		feed.targetTag = "Pet";
		feed.actionMode = DragNPlayObject.ActionMode.ChangeAnimaionStage;
		feed.onTargetAnimator = mood;
		feed.onTargetAnimatorStage = 2;
		feed.delOnTarget = true;
		unlock.target = box.collider2D;
		unlock.actionMode = DragNPlayObject.ActionMode.DelTargetSpriteNActiveChild;
		unlock.destroyOnTarget = true;
		Host.Frame();
		Sweep(0, 0, 3, 0);
		Host.Release();
		Host.Frame(200);
		Assert.Equal(2, mood.GetInteger("stage"));
		// With delOnTarget, the fish's sprite is off; with destroyOnTarget, the key itself is
		// destroyed.
		Assert.False(Look(fish).enabled);
		Sweep(0, 3, 3, 3);
		Host.Release();
		Host.Frame();
		Assert.False(Look(box).enabled);
		Assert.True(open.activeSelf);
		Assert.True(key == null);
	}

	[Fact]
	public void K1_HoldingShowsTheHintOnTheTargetUntilItIsReached()
	{
		GameObject bowl = Make("bowl", 3, 1), food = Make("food"), snack = Make("snack", 0, -3);
		food.AddComponent<Drag>();
		snack.AddComponent<Drag>();
		DragNPlayObject play = food.AddComponent<DragNPlayObject>();
		// Both draggers share the bowl's collider as their target, one through DragNPlayObject and
		// one through DragItemToTarget.
		play.target = snack.AddComponent<DragItemToTarget>().target = bowl.collider2D;
		play.onTargetAction = new GameObject("eating");
		foreach (GameObject held in new[] { food, snack })
		{
			ShowHint show = held.AddComponent<ShowHint>();
			show.getFromDrag = true;
			show.HintSample = Host.Prefab("hint");
		}
		Host.Frame();
		// A short drag that stops short of the bowl puts the hint clone on the bowl at (3, 1), and
		// release hides it.
		Sweep(0, 0, 0.5f, 0);
		GameObject hint = GameObject.Find("hint(Clone)");
		Assert.True(hint.transform.position == new Vector3(3, 1, 0));
		Host.Release();
		Host.Frame();
		Assert.False(hint.activeSelf);
		Host.Frame(20);
		// Reaching the target leaves the hint hidden and removes food's ShowHint. Dragging the
		// snack still shows the hint on the bowl.
		Sweep(0, 0, 3, 1);
		Assert.False(hint.activeSelf);
		Assert.Null(food.GetComponent<ShowHint>());
		Host.Release();
		Host.Frame();
		Sweep(0, -3, 0, -2.5f);
		Assert.True(GameObject.Find("hint(Clone)").transform.position == new Vector3(3, 1, 0));
	}

	[Fact]
	public void K2_UsableObjectsPulseAndSilhouettesStayBlackUntilSwitchedOn()
	{
		GameObject ball = Make("ball"), shadow = Make("shadow", 3, 0);
		// ColliderHint2 pulses the ball's scale while its collider is on and sets it back to one
		// once the collider is off. ColorHint keeps the shadow black while its collider is off,
		// then turns it white and removes itself once the collider is on.
		ball.AddComponent<ColliderHint2>();
		shadow.collider2D.enabled = false;
		shadow.AddComponent<ColorHint>();
		Host.Frame(20);
		Assert.True(ball.transform.localScale.x > 1.01f);
		Assert.Equal(Color.black, Look(shadow).color);
		ball.collider2D.enabled = false;
		shadow.collider2D.enabled = true;
		Host.Frame();
		Assert.True(ball.transform.localScale == Vector3.one);
		Assert.Equal(Color.white, Look(shadow).color);
		Assert.Null(shadow.GetComponent<ColorHint>());
	}

	[Fact]
	public void K3_OneTimeHintsHideOnTouchOnAnyTouchOrWhenAnotherShows()
	{
		GameObject arrow = Make("arrow"), finger = Make("finger", 3, 3), glow = Make("glow", -3, -3), door = new GameObject("door");
		// arrow uses the default mode, finger hides on any touch, and glow hides once door is
		// active.
		arrow.AddComponent<Hint1time>();
		finger.AddComponent<Hint1Time2>().myMode = Hint1Time2.DelMode.DelWhenTouchScreen;
		Hint1time other = glow.AddComponent<Hint1time>();
		other.myMode = Hint1time.DelMode.DelWhenOtherActive;
		other.checkThing = door;
		door.SetActive(false);
		Host.Frame();
		// A tap away from all of them hides only finger, and a tap on arrow then hides arrow.
		// Activating door hides glow.
		Tap(-3, 3);
		Assert.False(finger.activeSelf);
		Assert.True(arrow.activeSelf);
		Tap(0, 0);
		Assert.False(arrow.activeSelf);
		Assert.True(glow.activeSelf);
		door.SetActive(true);
		Host.Frame();
		Assert.False(glow.activeSelf);
		// Shown again, the arrow stays up when tapped, so it hides only once.
		arrow.SetActive(true);
		Tap(0, 0);
		Assert.True(arrow.activeSelf);
	}
}
