/*
 * Runs the game's own tween, description, mouseover, music and popup components in an empty scene.
 * PlayerLoop.Wait and Frame advance time and frames so that start, update and destroy logic runs
 * before each assert.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Screen pieces and tweens, through the game's own components in an empty scene.</summary>
public class ScreenTests : GameTest
{
	[Fact]
	public void ScaleToAndRotateTo_TweenTheObjectToTheirEndOverTheirDuration()
	{
		GameObject go = new GameObject("Grower");
		// Linear over 0.5 s from scale 1, so at 0.25 s x should be near 2, halfway to 3; the range
		// allows for frame steps.
		go.AddComponent<ScaleTo>().Init(new Vector3(3, 5, 1), 0.5f, TweenAlgorithms.TweenType.Linear);
		go.AddComponent<RotateTo>().Init(new Quaternion(0, 0, 1, 0), 0.5f, TweenAlgorithms.TweenType.Linear);

		PlayerLoop.Wait(0.25f);
		Assert.InRange(go.transform.localScale.x, 1.5f, 2.5f);
		// A further 0.5 s runs past the end, so the targets must be reached exactly.
		PlayerLoop.Wait(0.5f);
		Assert.Equal(3, go.transform.localScale.x);
		Assert.Equal(5, go.transform.localScale.y);
		// The quaternion (0, 0, 1, 0) is a half turn about z.
		Assert.Equal(1, go.transform.rotation.z);
	}

	[Fact]
	public void DescriptionBox_KeepsADescriptionSetBeforeItsFirstFrame()
	{
		DescriptionBox box = new GameObject("Box").AddComponent<DescriptionBox>();
		// Set before the first frame, so the box must not overwrite it with its default when it
		// starts.
		box.Description = "Reduces the damage taken.";
		DescriptionBox unset = new GameObject("Unset").AddComponent<DescriptionBox>();
		PlayerLoop.Frame();

		Assert.Equal("Reduces the damage taken.", box.Description);
		Assert.StartsWith("Sample description", unset.Description);
	}

	[Fact]
	public void ButtonMouseovers_ShowTheButtonsDescriptionAndHideItWhenTheMouseLeaves()
	{
		GameObject anchor = new GameObject("DescriptionAnchor");
		List<GUIButtonMouseOverHelper.ButtonInfo> buttons = new List<GUIButtonMouseOverHelper.ButtonInfo> {
			new GUIButtonMouseOverHelper.ButtonInfo { _buttonRect = new Rect(300, 500, 100, 50), _buttonName = "Armor" } };

		// (350, 520) lies inside the rect, which spans x 300 to 400 and y 500 to 550.
		Event.current.mousePosition = new Vector2(350, 520);
		GUIButtonMouseOverHelper.Instance.HandleButtonMouseovers(buttons);
		// The wait lets the description appear and fade in; alpha 1 means it is fully shown.
		PlayerLoop.Wait(0.3f);
		DescriptionVisuals shown = anchor.GetComponentInChildren<DescriptionVisuals>();
		Assert.Equal("Reduces the damage taken.", shown._description.text);
		Assert.Equal(1, shown._description.color.a);

		// Hovering on keeps the one description; leaving the button removes it.
		GUIButtonMouseOverHelper.Instance.HandleButtonMouseovers(buttons);
		PlayerLoop.Frame();
		Assert.Single(anchor.GetComponentsInChildren<DescriptionVisuals>());
		// y 600 is below the rect's bottom edge at 550.
		Event.current.mousePosition = new Vector2(350, 600);
		PlayerLoop.Wait(0.3f);
		// A destroyed Unity object compares equal to null.
		Assert.True(shown == null, "the description stays after the mouse left the button");
	}

	[Fact]
	public void InGameMusic_ComesInEveryOrderEquallyOften()
	{
		SaveSystem.DisableMusic();
		MusicManager music = MusicManager.Instance;
		// The shuffled order is private, so reflection reads it after each play.
		FieldInfo shuffled = typeof(MusicManager).GetField("_shuffledMusic", BindingFlags.NonPublic | BindingFlags.Instance);
		Dictionary<string, int> orders = new Dictionary<string, int>();
		const int kShuffles = 30000;
		for (int i = 0; i < kShuffles; i++)
		{
			music.PlayInGameMusic();
			music.FadeOutInGameMusic();
			string order = string.Join(" ", ((List<MusicManager.MusicDetails>)shuffled.GetValue(music)).Select(m => m._song.name));
			orders[order] = orders.TryGetValue(order, out int seen) ? seen + 1 : 1;
		}

		// Three songs have six orders; each comes up a sixth of the time, give or take 5 standard deviations.
		Assert.Equal(6, orders.Count);
		// 30000 / 6 = 5000 per order is expected. The binomial standard deviation is sqrt(30000 ×
		// 1/6 × 5/6) ≈ 64.5, so ±320 is about five of them.
		foreach (int count in orders.Values) Assert.InRange(count, kShuffles / 6 - 320, kShuffles / 6 + 320);
	}

	[Fact]
	public void PopupMessage_FreesItsMaterialCopyWhenItIsGone()
	{
		GameObject go = new GameObject("Popup");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>();
		go.AddComponent<PopupMessage>().Init("5", Color.red);
		// Reading renderer.material gives this renderer its own material instance.
		Material copy = go.renderer.material;

		PlayerLoop.Wait(1);
		// Unity's == null is true for destroyed objects, so the popup and its material must both
		// be destroyed within a second.
		Assert.True(go == null, "the popup is still there");
		Assert.True(copy == null, "the popup's material copy outlived it");
	}
}
