using System;
using System.IO;
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static SolvoTixScene;

/// <summary>
/// SolvoTix's UI helpers in a scene: saved texts, countdowns, tab buttons, animations and effects.
/// </summary>
public class SolvoTixUiTests
{
	[Fact]
	public void TextsShowTheSavedValueAndCountDownToTheirEvent()
	{
		Reset();
		// A string saved by an earlier run, in the stand-in's file.
		File.WriteAllText(Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_PATH"), "PlayerPrefs.json"), "{\"bestScore\":\"s:42\"}");
		Text saved = null, countdown = null, again = null;
		int finished = 0;
		var done = new UnityEvent();
		done.AddListener(() => finished++);
		Load(() =>
		{
			saved = Add<Text>("Saved");
			Add<CTextPlayerPrefs>(saved.gameObject, "key", "bestScore");
			countdown = Add<Text>("Countdown");
			Add<CTextCountdown>(countdown.gameObject, "seconds", 2, "format", "{3}", "countDownFinished", done);
			again = Add<Text>("Again");
			Add<CTextCountdown>(again.gameObject, "seconds", 2, "format", "{3}", "once", false);
		});
		Engine.Frame();
		Assert.Equal("42", saved.text);
		Assert.Equal("2", countdown.text);
		Engine.Frames(1.1f);
		Assert.Equal("1", countdown.text);
		Assert.Equal(0, finished);
		// One that starts on each enable starts again when shown after a hide mid-count.
		again.gameObject.SetActive(false);
		again.gameObject.SetActive(true);
		Assert.Equal("2", again.text);
		Engine.Frames(1.1f);
		Assert.Equal("0", countdown.text);
		Engine.Frames(2f);
		Assert.Equal(1, finished);

		// Stopped and started again, it still counts one a second.
		CTextCountdown timer = countdown.GetComponent<CTextCountdown>();
		timer.Start(3);
		timer.Stop();
		timer.Start(3);
		Engine.Frames(1.1f);
		Assert.Equal("2", countdown.text);
	}

	[Fact]
	public void ToggleLeavesOnlyTheChosenButtonNotInteractable()
	{
		Reset();
		GameObject[] buttons = new GameObject[3];
		CButtonToggleComponent tabs = null;
		Load(() =>
		{
			for (int i = 0; i < 3; i++)
				buttons[i] = Add<Button>("Tab" + i).gameObject;
			tabs = Add<CButtonToggleComponent>("Tabs", "gameObjects", buttons);
		});
		tabs.ToggleButton(1);
		Assert.Equal(new[] { true, false, true }, buttons.Select(b => b.GetComponent<Button>().interactable));
	}

	[Fact]
	public void AnimationsGoOutAndBackTheirCountOfTimes()
	{
		Reset();
		Image blink = null;
		Transform pulse = null, move = null;
		Load(() =>
		{
			blink = Add<Image>("Blink");
			Add<CAlphaAnimationComponent>(blink.gameObject, "deltaTime", 0.1f, "counter", 1);
			pulse = Add<CScaleAnimationComponent>("Pulse", "deltaTime", 0.1f, "counter", 1).transform;
			move = Add<CMovingAnimationComponent>("Move", "deltaTime", 0.1f, "counter", 1, "deltaPosition", new Vector2(10, 0)).transform;
		});
		Engine.Frames(0.1f);
		Assert.InRange(blink.color.a, 0f, 0.2f);
		Assert.InRange(pulse.localScale.x, 1.8f, 2f);
		Assert.InRange(move.localPosition.x, 8f, 10f);

		// One go out and back: at 0.3 s a second one would be half out.
		Engine.Frames(0.2f);
		Assert.Equal(1f, blink.color.a);
		Assert.Equal(Vector3.one, pulse.localScale);
		Assert.Equal(Vector3.zero, move.localPosition);

		// Started again they go out again; stopped halfway they stay at rest.
		var blinking = blink.GetComponent<CAlphaAnimationComponent>();
		var pulsing = pulse.GetComponent<CScaleAnimationComponent>();
		var moving = move.GetComponent<CMovingAnimationComponent>();
		blinking.StartBlinking();
		pulsing.StartPulse();
		moving.StartMoving();
		Engine.Frames(0.04f);
		Assert.InRange(blink.color.a, 0.4f, 0.8f);
		Assert.InRange(pulse.localScale.x, 1.2f, 1.6f);
		Assert.InRange(move.localPosition.x, 2f, 6f);
		blinking.StopBlinking();
		pulsing.StopPulse();
		moving.StopMoving();
		Engine.Frames(0.1f);
		Assert.Equal(1f, blink.color.a);
		Assert.Equal(Vector3.one, pulse.localScale);
		Assert.Equal(Vector3.zero, move.localPosition);
	}

	[Fact]
	public void EffectsStartAgainFromTheirFirstStateOnEachEnable()
	{
		Reset();
		Transform shrink = null;
		RectTransform panel = null;
		Load(() =>
		{
			shrink = Add<CShrinkEffect>("Shrink", "timer", 0.1f).transform;
			panel = (RectTransform)Add<CRestoreDefaultTransform>("Panel").transform;
		});
		Engine.Frames(0.3f);
		Assert.InRange(shrink.localScale.x, 0.01f, 0.9f);
		panel.localPosition = new Vector3(5, 6, 0);
		panel.sizeDelta = new Vector2(50, 50);

		foreach (Transform t in new Transform[] { shrink, panel })
		{
			t.gameObject.SetActive(false);
			t.gameObject.SetActive(true);
		}
		Assert.Equal(Vector3.one, shrink.localScale);
		Assert.Equal(Vector3.zero, panel.localPosition);
		Assert.Equal(Vector2.zero, panel.sizeDelta);
	}

	[Fact]
	public void RemandsAreFoundByNameElseTheControllerItself()
	{
		Reset();
		CRemandController remands = null;
		GameObject bullets = null;
		Load(() =>
		{
			remands = Add<CRemandController>("Remands");
			bullets = Add<CRemandComponent>("Bullets", "remandController", remands.gameObject, "nameRemand", "Bullets").gameObject;
		});
		Assert.Same(bullets, remands.GetRemandObject("Bullets"));
		Assert.Same(remands.gameObject, remands.GetRemandObject());
	}
}
