/*
 * Checks that the effect components animate their objects in the scene host, and that character
 * helpers react to the pointer, drags, targets and animation events. Each test builds its objects
 * and sets the public fields, then advances frames or sends taps through the SceneTest helpers.
 * Finally it asserts the positions, rotations, scales, animator values and sounds that result.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
	[Fact]
	public void E1_EffectsMoveTurnScaleShakeAndPulse()
	{
		// The parts of the test share the same frames, so each effect runs alongside the others
		// rather than in isolation.
		GameObject slide = new GameObject("slide"), arrive = new GameObject("arrive"), wheel = new GameObject("wheel");
		GameObject balloon = new GameObject("balloon"), bell = new GameObject("bell"), play = Make("play", 0, -3);
		MoveEffect move = slide.AddComponent<MoveEffect>();
		move.endOffsetPos = new Vector3(2, 0, 0);
		move.time = 1;
		slide.AddComponent<Drag>();
		MoveToMeEffect toMe = arrive.AddComponent<MoveToMeEffect>();
		toMe.Mode = MoveToMeEffect.STARTPOSTIONMODE.USEOFFSETPOS;
		toMe.offsetPos = new Vector3(-3, 0, 0);
		toMe.time = 1;
		wheel.AddComponent<RotationEffect>().targetRotation = new Vector3(0, 0, 90);
		balloon.AddComponent<ScaleEffect>().targetScale = new Vector3(2, 2, 1);
		bell.AddComponent<ShakeEffect>().amount = Vector3.one;
		play.AddComponent<ButtonInterface>();
		// After two frames the arrival has only just begun, so it still sits near its start at x =
		// -3, and the shake has already moved the bell off the origin.
		Host.Frame(2);
		Assert.True(arrive.transform.position.x < -2);
		Assert.True(bell.transform.position != Vector3.zero);
		// The second tap at frame 30 lets the pulse peak be measured and then checked to have
		// settled back under 1.4 by frame 100.
		Tap(0, -3);
		float biggest = 0;
		for (int i = 0; i < 100; i++)
		{
			if (i == 30) Tap(0, -3);
			Host.Frame();
			biggest = Math.Max(biggest, play.transform.localScale.x);
		}
		// The slide moved by endOffsetPos (2, 0, 0), and the test expects the Drag on the same
		// object to report that end point as its start position.
		Assert.True(slide.GetComponent<Drag>().getStartPos() == new Vector3(2, 0, 0));
		Assert.True(arrive.transform.position == Vector3.zero);
		Near(90, wheel.transform.rotation.eulerAngles.z);
		Assert.True(balloon.transform.localScale == new Vector3(2, 2, 1));
		Assert.True(bell.transform.position == Vector3.zero);
		Near(1.5f, biggest);
		Assert.True(play.transform.localScale.x < 1.4f);
	}

	[Fact]
	public void E2_CharactersLookAroundWakeUpTurnAndAnimate()
	{
		GameObject eye = new GameObject("eye"), sleeper = new GameObject("sleeper"), leaf = Make("leaf", 2, 0);
		GameObject mouth = Make("mouth", 3, -3), spoon = Make("spoon", 0, -3), puppet = new GameObject("puppet");
		eye.transform.parent = mouth.transform;
		eye.AddComponent<EyeController>();
		Animator nap = sleeper.AddComponent<Animator>();
		sleeper.AddComponent<AnimationWare>();
		leaf.AddComponent<Drag>();
		leaf.AddComponent<WindPartical>().headPos = leaf.transform;
		mouth.tag = "Mouth";
		PlayAnimationOnTarget eat = spoon.AddComponent<PlayAnimationOnTarget>();
		eat.targetTag = "Mouth";
		eat.ani = spoon.AddComponent<Animator>();
		Animator dance = puppet.AddComponent<Animator>();
		AnimationSetValue events = puppet.AddComponent<AnimationSetValue>();
		events.nextStepID = 4;
		events.sound = Clip("la");
		PointerTo(3, 4);
		Host.Frame(2);
		// (0.024, 0.032) lies 0.04 units from the origin toward the pointer at (3, 4), along the
		// 3-4-5 direction.
		Assert.True(eye.transform.position == new Vector3(0.024f, 0.032f, 0));
		Assert.Equal(0, nap.speed);
		// Sweeping the leaf leftward from x = 2 to x = -2 is expected to flip it to face the other
		// way, 180 degrees about y.
		Sweep(2, 0, -2, 0);
		Near(180, leaf.transform.rotation.eulerAngles.y);
		Host.Release();
		spoon.transform.position = mouth.transform.position;
		Host.Frame(2);
		// The spoon over the object tagged Mouth sets stage 1, and 150 frames away from it are
		// expected to return the stage to 0.
		Assert.Equal(1, eat.ani.GetInteger("stage"));
		spoon.transform.position = new Vector3(0, 3, 0);
		Host.Frame(150);
		Assert.Equal(0, eat.ani.GetInteger("stage"));
		Assert.InRange(nap.speed, 0.5f, 1);
		// These SendMessage calls stand in for animation events, invoking the AnimationSetValue
		// methods by name.
		puppet.SendMessage("setManuelStageValue");
		Assert.Equal(4, dance.GetInteger("stage"));
		puppet.SendMessage("PlaySound");
		Assert.Contains(events.sound, Host.Sounded);
		puppet.SendMessage("DestroyItself");
		Host.Frame();
		Assert.True(puppet == null);
	}
}
