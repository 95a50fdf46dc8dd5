/*
 * Shows events and an artifact pop-up from their prefabs and drives them with click commands
 * through PlayerLoop.Execute. Gold and gold per turn are read from the test's own
 * InfluenceManager, and _finished counts the calls to an event's end callback. ShowEvent builds
 * the event data in code, one chooser per choice, and runs a frame before the test reads colours
 * or clicks.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EventChoiceTests : GameTest
{
	/// <summary>
	/// The button's path under the pop-up clone; Click adds [n] to pick the nth object of that
	/// name.
	/// </summary>
	const string kButton = "EventVisuals(Clone)/EventButton(Clone)";
	readonly InfluenceManager _influence = new InfluenceManager(new InfluenceVisuals(null));
	int _finished;

	/// <summary>
	/// Shows an event with one button per choice, as a location's event does: the pop-up needs the
	/// main camera with its click-blocking collider.
	/// </summary>
	void ShowEvent(params RewardData[][] choices)
	{
		CreateMainCamera();
		EventData data = new GameObject("Event").AddComponent<EventData>();
		data._eventName = "Test";
		// Each array of rewards becomes a chooser holding a single action with those rewards.
		data._actionChoosers = System.Array.ConvertAll(choices, rewards => new ActionChooser
		{
			_actions = new[] { new ActionData { _gameDescription = "choice", _storyDescription = "choice", _rewards = rewards } }
		});
		data.CreateEvent(null, () => _finished++);
		PlayerLoop.Frame();
	}

	static void CreateMainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		GameObject blocker = new GameObject("ClickBlocker");
		blocker.transform.parent = camera.transform;
		blocker.AddComponent<BoxCollider>();
	}

	static RewardData Gold(int amount)
	{
		return new RewardData { _type = RewardData.RewardType.Gold, _amount = amount };
	}

	static Color Colour(int button)
	{
		// The nth button's background colour; the tests only compare colours between buttons and
		// frames, never with a fixed value.
		return GameObject.Find("EventVisuals(Clone)").GetComponentsInChildren<EventButton>()[button]._background.renderer.material.color;
	}

	static void Click(int button)
	{
		PlayerLoop.Execute("click " + kButton + "[" + button + "]", TextWriter.Null);
	}

	[Fact]
	public void ChoiceThatCannotBeAfforded_IsDimmedAndIgnoresClicks_UntilItCanBePaid()
	{
		_influence.ModifyGold(10);
		// With 10 gold, the first choice costs 30 and cannot be paid, so it is dimmed next to the
		// second choice's button.
		ShowEvent(new[] { Gold(-30), new RewardData { _type = RewardData.RewardType.GoldPerTurn, _amount = 2 } }, new[] { Gold(5) });
		Color normal = Colour(1);
		Assert.NotEqual(normal, Colour(0));

		// The click is ignored: gold stays 10, no gold per turn is given and the event does not
		// end.
		Click(0);
		Assert.Equal(10, _influence.Gold);
		Assert.Equal(0, _influence.GoldPerTurn);
		Assert.Equal(0, _finished);

		_influence.ModifyGold(20);
		// Gold is now 30; after a frame the button has its normal colour again, and the click pays
		// 30 (leaving 0) and gives 2 gold per turn.
		PlayerLoop.Frame();
		Assert.Equal(normal, Colour(0));
		Click(0);
		Assert.Equal(0, _influence.Gold);
		Assert.Equal(2, _influence.GoldPerTurn);
		Assert.Equal(1, _finished);
	}

	[Fact]
	public void PickedChoice_GivesItsRewardsInOrder_ThenTheEventEndsAndCloses()
	{
		_influence.ModifyGold(40);
		ShowEvent(new[] { Gold(995), Gold(-30) });

		Click(0);
		// Gold is capped at 1000 before the cost is paid; the other order would leave 1000.
		Assert.Equal(970, _influence.Gold);
		Assert.Equal(1, _finished);
		// One second of frames gives the event time to close.
		PlayerLoop.Wait(1);
		Assert.True(GameObject.Find("EventVisuals(Clone)") == null, "the event stays open");
	}

	[Fact]
	public void SpawnersWithoutALocation_ShowTheirEvents()
	{
		CreateMainCamera();
		// A story action not yet activated, made without registering it with the game's locations.
		StoryActionLocationChanger action = (StoryActionLocationChanger)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(StoryActionLocationChanger));
		new ConditionalLocationEventSpawner("Psychosis2", action).SpawnEvent(() => _finished++);
		new LocationEventSpawner(((GameObject)Resources.Load("Events/Psychosis2")).GetComponent<EventData>()).SpawnEvent(() => _finished++);
		PlayerLoop.Frame();
		// [0] and [1] tell apart the two pop-ups, which share a name; both must show the event's
		// title.
		Assert.Equal("The Stranger", GameObject.Find("EventVisuals(Clone)[0]/Title").GetComponent<TextMesh>().text);
		Assert.Equal("The Stranger", GameObject.Find("EventVisuals(Clone)[1]/Title").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ArtifactPopup_TakesOnlyTheFirstPick_ClicksWhileItSlidesOutAreIgnored()
	{
		CreateMainCamera();
		System.Collections.Generic.List<IArtifact> picked = new System.Collections.Generic.List<IArtifact>();
		System.Collections.Generic.List<IArtifact> offer = new System.Collections.Generic.List<IArtifact>
		{
			SorcererArtifactFactory.CreatePrepared(), SorcererArtifactFactory.CreateBloodPact(), SorcererArtifactFactory.CreateChaliceOfUndeath()
		};
		// The scene's anchor that the artifacts' mouse-over descriptions hang from.
		new GameObject("DescriptionAnchor");
		UIFactory.CreateArtifactPicker().PickArtifact(offer, picked.Add);
		// A second of frames before the clicks, so the pop-up is in place to take them.
		PlayerLoop.Wait(1);

		foreach (string slot in new[] { "Slot0/SpectralHound", "Slot1/BloodPact", "Slot0/SpectralHound" })
		{
			PlayerLoop.Execute("click ArtifactPickingPopup(Clone)/" + slot + "(Clone)", TextWriter.Null);
		}
		PlayerLoop.Wait(1);
		// Only the first click counts: the later clicks on both slots add nothing, and the picked
		// slot is gone from the pop-up.
		Assert.Equal(new[] { offer[0] }, picked);
		Assert.True(GameObject.Find("ArtifactPickingPopup(Clone)/Slot0/SpectralHound(Clone)") == null, "the offer stays after the pick");
	}
}
