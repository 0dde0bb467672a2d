/*
 * Checks ActiveOther, which applies a per-index action to each object in thing2controls, together
 * with the other click-driven controls. The tests cover its triggers: click, start, destroy, child
 * counts, animator speed, being on a target, and checker states. They also cover its delay, fly
 * effect and self-removal. Shown gives ActiveOther a single hidden object to reveal, so a trigger
 * is checked through that object's activeSelf. The last test covers the show, hide, exit, close,
 * animate and touch-item controls.
 */
using UnityEngine;
using Xunit;
using Mode = ActiveOther.ACTIVEMODE;

public class LogicTests : SceneTest
{
	[Fact]
	public void L1_ClickingShowsHidesDestroysAndSwitchesItsList()
	{
		GameObject lamp = Make("lamp"), star = new GameObject("star"), cloud = new GameObject("cloud"), rock = new GameObject("rock");
		GameObject box = Make("box", 3, 0), gate = Make("gate", -3, 0), toy = Make("toy", 0, 3), win = Host.Prefab("win");
		star.SetActive(false);
		// The box collider and the toy's Drag both start disabled, so the enabling actions have a
		// visible effect.
		box.collider2D.enabled = false;
		toy.AddComponent<Drag>().enabled = false;
		win.tag = "fx";
		ActiveOther other = lamp.AddComponent<ActiveOther>();
		other.ActiveOnClick = true;
		other.thing2controls = new[] { star, cloud, rock, box, gate, toy };
		// Actions pair with thing2controls by index, so the two arrays must have the same length
		// and order.
		other.action2controls = new[] { Mode.ACTIVE, Mode.DISACTIVE, Mode.DESTROY, Mode.ACTIVECOLLIDER, Mode.DISACTIVECOLLIDER, Mode.ACTIVEDRAG };
		other.winEffect = win;
		other.soundOnAction = Clip("ding");
		Host.Frame();
		Tap(0, 0);
		Assert.True(star.activeSelf);
		Assert.False(cloud.activeSelf);
		Assert.True(rock == null);
		Assert.True(box.collider2D.enabled);
		Assert.False(gate.collider2D.enabled);
		Assert.True(toy.GetComponent<Drag>().enabled);
		// The win effect is expected to be spawned once, found through its fx tag.
		Assert.Single(GameObject.FindGameObjectsWithTag("fx"));
		Assert.Contains(other.soundOnAction, Host.Sounded);
	}

	[Fact]
	public void ActiveOtherActsOnEachOfItsTriggersOnlyWhileItsCheckerShows()
	{
		GameObject owl = new GameObject("owl");
		owl.AddComponent<AudioSource>();
		owl.AddComponent<Animator>();
		SoundSay say = owl.AddComponent<SoundSay>();
		say.sayThings = new[] { Clip("hi") };
		ActiveOther onStart = owl.AddComponent<ActiveOther>();
		onStart.ActiveOnStart = onStart.SayOnAction = true;
		GameObject nest = new GameObject("nest"), egg = new GameObject("egg"), basket = new GameObject("basket"), clock = new GameObject("clock");
		egg.transform.parent = nest.transform;
		ActiveOther noChild = nest.AddComponent<ActiveOther>(), oneChild = basket.AddComponent<ActiveOther>();
		noChild.ActiveIfNoChild = oneChild.ActiveIfHaveNumChild = true;
		oneChild.numChild = 1;
		Animator ticking = clock.AddComponent<Animator>();
		ActiveOther stopped = clock.AddComponent<ActiveOther>();
		stopped.ActiveIfAnimationZero = true;
		GameObject ball = Make("ball", 5, 5), goal = Make("goal", 8, 5), guard = Make("guard", -5, 5), wall = Make("wall", -8, 5);
		ActiveOther scored = ball.AddComponent<ActiveOther>();
		scored.ActiveIfOnTarget = true;
		scored.target = goal.collider2D;
		ActiveOther allGone = guard.AddComponent<ActiveOther>(), noCollider = wall.AddComponent<ActiveOther>();
		// Chained assignments set all of these flags to true. allGone acts once its checkers are
		// destroyed, after a delay of one frame. noCollider acts once its checker's collider is
		// disabled.
		allGone.useChecker = allGone.ActiveIfcheckerDellAll = allGone.usedelay = noCollider.useChecker = noCollider.ActiveIfcheckerNoCollider = true;
		allGone.checkers = new[] { new GameObject("thief") };
		allGone.delayTime = Host.FrameTime;
		allGone.soundOnAction = Clip("s");
		noCollider.checkers = new[] { goal };
		ActiveOther blocked = new GameObject("blocked").AddComponent<ActiveOther>();
		blocked.ActiveOnStart = true;
		// blocked has an inactive checker, and the test expects it never to act, even though it
		// has ActiveOnStart.
		blocked.checker = new GameObject("off");
		blocked.checker.SetActive(false);
		ActiveOther[] all = { onStart, noChild, oneChild, stopped, scored, allGone, noCollider, blocked };
		GameObject[] shown = System.Array.ConvertAll(all, Shown);
		Host.Frame(2);
		// After two frames, only onStart is expected to have acted, and it also started the owl
		// speaking.
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, System.Array.ConvertAll(shown, s => s.activeSelf));
		Assert.True(say.isSay());
		// Each change here meets the condition of one waiting trigger: nest loses its only child,
		// basket gains one, the clock's animator stops, and the ball reaches the goal.
		Object.Destroy(egg);
		new GameObject("apple").transform.parent = basket.transform;
		ticking.speed = 0;
		ball.transform.position = goal.transform.position;
		Object.Destroy(allGone.checkers[0]);
		Host.Frame(2);
		// Disabling the goal's collider happens after the earlier frames, so noCollider acts at
		// this point.
		goal.collider2D.enabled = false;
		Host.Frame(2);
		Assert.Equal(new[] { true, true, true, true, true, true, true, false }, System.Array.ConvertAll(shown, s => s.activeSelf));
		// Only one sound is expected to reach Host.Sounded.
		Assert.Single(Host.Sounded);
	}

	[Fact]
	public void ActiveOtherFliesItsListAfterItsDelay()
	{
		GameObject lamp = Make("lamp"), star = new GameObject("star"), cloud = new GameObject("cloud"), rock = new GameObject("rock");
		star.SetActive(false);
		ActiveOther other = lamp.AddComponent<ActiveOther>();
		other.ActiveOnClick = other.useFlyEffect = other.usedelay = other.DestroyMeAfterActive = other.DelThisScriptOnDone = true;
		// With the 0.5 second delay, nothing is expected to change after 10 frames, while the star
		// is expected to appear by frame 30.
		other.delayTime = 0.5f;
		other.invisionOffset = new Vector3(0, 5, 0);
		other.thing2controls = new[] { star, cloud, rock };
		other.action2controls = new[] { Mode.ACTIVE, Mode.DISACTIVE, Mode.DESTROY };
		Host.Frame();
		Tap(0, 0);
		Host.Frame(10);
		Assert.False(star.activeSelf);
		Host.Frame(20);
		Assert.True(star.activeSelf);
		// The shown star is expected to fly in from above, starting from invisionOffset, and to
		// arrive at its place by frame 110.
		Assert.True(star.transform.position.y > 1);
		Host.Frame(80);
		Assert.True(star.transform.position == Vector3.zero);
		Assert.False(cloud.activeSelf);
		// The hidden cloud is expected to be moved out to the invisionOffset, (0, 5, 0).
		Assert.True(cloud.transform.position == new Vector3(0, 5, 0));
		Assert.True(rock == null);
		// DestroyMeAfterActive is expected to remove the lamp itself once it has finished.
		Assert.True(lamp == null);
	}

	[Fact]
	public void ActiveOnDestroyActsWhenDestroyedButNotOnQuit()
	{
		ActiveOther destroyed = new GameObject("destroyed").AddComponent<ActiveOther>(), quit = new GameObject("quit").AddComponent<ActiveOther>();
		destroyed.ActiveOnDestroy = quit.ActiveOnDestroy = true;
		GameObject first = Shown(destroyed), second = Shown(quit);
		Host.Frame();
		Object.Destroy(destroyed.gameObject);
		Host.Frame();
		Assert.True(first.activeSelf);
		// Quitting is expected to tear the scene down without running the destroy trigger, so the
		// second object stays hidden.
		Application.Quit();
		Host.Frame();
		Assert.True(Host.QuitRequested);
		Assert.True(quit == null);
		Assert.False(second.activeSelf);
	}

	[Fact]
	public void L2_ClickControlsShowHideCloseAnimateAndMoveOnce()
	{
		GameObject open = Make("open", -3, 0), close = Make("close", -3, -3), menu = new GameObject("menu");
		GameObject quit = Make("quit", 3, 0), popup = new GameObject("popup"), corner = Make("x", 0, 3), dialog = new GameObject("dialog");
		GameObject bell = Make("bell", 0, -3), singer = new GameObject("singer"), cup = Make("cup", -3, 3), shelf = Make("shelf", -5, 4, 1, 1, false);
		menu.SetActive(false);
		GUIactive show = open.AddComponent<GUIactive>(), hide = close.AddComponent<GUIactive>();
		show.myGUI = hide.myGUI = menu;
		hide.mode = GUIactive.MODE.HIDE;
		quit.AddComponent<ExitOnClick>().thing2Del = popup;
		corner.transform.parent = dialog.transform;
		// The corner button is expected to destroy its parent, the dialog, when it is tapped.
		corner.AddComponent<CoutineButton>();
		ActiveOtherAnimtaor sing = bell.AddComponent<ActiveOtherAnimtaor>();
		sing.ani = singer.AddComponent<Animator>();
		sing.ActiveOnClick = true;
		sing.targetAnimatorStage = 3;
		TouchItem item = cup.AddComponent<TouchItem>();
		// The cup is expected to take the shelf's position, a new scale, rotation and sprite, and
		// a sound on tap, and to lose its collider afterwards.
		item.useNewPos = item.useNewScale = item.useNewRotation = item.useNewSprite = item.DelColWhenEnd = true;
		item.newPos = shelf.transform;
		item.newScale = new Vector3(2, 2, 1);
		item.newRotaion = new Vector3(0, 0, 90);
		item.newSprite = new Sprite("full cup", 1, 1);
		item.soundOnTouch = Clip("clink");
		Host.Frame();
		Tap(-3, 0);
		Assert.True(menu.activeSelf);
		Tap(-3, -3);
		Assert.False(menu.activeSelf);
		Tap(3, 0);
		Tap(0, 3);
		Tap(0, -3);
		Tap(-3, 3);
		Assert.True(popup == null);
		Assert.True(dialog == null);
		Assert.Equal(3, sing.ani.GetInteger("stage"));
		Assert.True(cup.transform.position == shelf.transform.position);
		Assert.True(cup.transform.localScale == new Vector3(2, 2, 1));
		Near(90, cup.transform.rotation.eulerAngles.z);
		Assert.Same(item.newSprite, Look(cup).sprite);
		Assert.Contains(item.soundOnTouch, Host.Sounded);
		Assert.True(cup.collider2D == null);
	}
}
