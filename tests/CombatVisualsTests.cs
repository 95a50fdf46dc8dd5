using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The combat's animations, floating texts and cards, run frame by frame from the game's factories and prefabs.
/// </summary>
public class CombatVisualsTests : GameTest
{
	// Where the Illusionist and the left Militia stand in the Farmstead fight.
	static readonly Vector3 Caster = new Vector3(0, 5, -20);
	static readonly Vector3 Target = new Vector3(-20, 45, -20);

	static CombatCharacter Standing(Vector3 position)
	{
		FakeCombatCharacterVisuals visuals = new FakeCombatCharacterVisuals();
		visuals.SetPosition(position);
		return new CombatCharacter(5, 1, null, visuals, false, "Dummy");
	}

	/// <summary>
	/// Plays the animation from the caster at the target for two seconds; returns the projectile's first and
	/// last positions and counts the callbacks and the explosions spawned.
	/// </summary>
	static List<Vector3> Fly(ITargetedCombatAnimation animation, string projectile, string explosion, out int callbacks, out bool exploded)
	{
		int finished = 0;
		animation.SetOwnerVisuals(Standing(Caster).Visuals);
		animation.PrepareAnimation(new List<CombatCharacter> { Standing(Target) });
		animation.BeginAnimation(() => finished++);
		GameObject flying = GameObject.Find(projectile);
		Assert.NotNull(flying);
		List<Vector3> path = new List<Vector3>();
		exploded = false;
		Transform moved = flying.transform;
		for (int frame = 0; frame < 60; frame++)
		{
			// The frame that lands the projectile moves it to its end, then destroys it.
			bool inFlight = flying != null;
			PlayerLoop.Frame();
			if (inFlight) path.Add(moved.position);
			exploded |= GameObject.Find(explosion) != null;
		}
		Assert.Null(GameObject.Find(projectile));
		callbacks = finished;
		return path;
	}

	static float Distance2D(Vector3 a, Vector3 b)
	{
		return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}

	[Fact]
	public void Projectiles_FlyFromTheCasterToTheTarget_AndLandEvenWhenTheCallbackComesFirst()
	{
		int callbacks;
		bool exploded;
		// Fire Blast starts and ends its flight 5 (its offput) from the two centres; Fire Whip starts as near the caster.
		List<Vector3> path = Fly(CombatAnimationFactory.CreateFireBlastAnimation(), "FireBlastTravel(Clone)", "FireBlastExplode(Clone)", out callbacks, out exploded);
		Assert.InRange(Distance2D(path[0], Caster), 4.9f, 5.1f);
		Assert.InRange(Distance2D(path[path.Count - 1], Target), 4.9f, 5.1f);
		Assert.True(exploded);
		Assert.Equal(1, callbacks);
		path = Fly(CombatAnimationFactory.CreateFireWhipAnimation(), "FireWhipTravel(Clone)", "FireWhipExplode(Clone)", out callbacks, out exploded);
		Assert.True(Distance2D(path[0], Caster) < 6, "the whip starts at " + path[0]);
		Assert.True(exploded);

		// A flight set longer than the time to the callback still ends at the target and explodes there.
		TravelExplodeLeftRightCombatAnimation blast = (TravelExplodeLeftRightCombatAnimation)CombatAnimationFactory.CreateFireBlastAnimation();
		blast._tweenTime = 1;
		path = Fly(blast, "FireBlastTravel(Clone)", "FireBlastExplode(Clone)", out callbacks, out exploded);
		Assert.InRange(Distance2D(path[path.Count - 1], Target), 4.9f, 5.1f);
		Assert.True(exploded);
		WhipTravelExplodeFXCombatAnimation whip = (WhipTravelExplodeFXCombatAnimation)CombatAnimationFactory.CreateFireWhipAnimation();
		whip._tweenTime = 1;
		Fly(whip, "FireWhipTravel(Clone)", "FireWhipExplode(Clone)", out callbacks, out exploded);
		Assert.True(exploded);
		TravelExplodeFXCombatAnimation spear = (TravelExplodeFXCombatAnimation)CombatAnimationFactory.CreateFireSpearAnimation();
		spear._tweenTime = 1;
		Fly(spear, "FireSpearTravel(Clone)", "FireSpearExplode(Clone)", out callbacks, out exploded);
		Assert.True(exploded);
	}

	[Fact]
	public void ParticleOnTarget_ReportsItsEndOnce()
	{
		ITargetedCombatAnimation iceWall = CombatAnimationFactory.CreateIceWallAnimation();
		int callbacks = 0;
		iceWall.PrepareAnimation(new List<CombatCharacter> { Standing(Target) });
		iceWall.BeginAnimation(() => callbacks++);
		for (int frame = 0; frame < 60; frame++) PlayerLoop.Frame();
		Assert.Equal(1, callbacks);
	}

	[Fact]
	public void CombatText_BothLinesStartAtZeroSizeAndGrow()
	{
		CombatTextDisplay text = new CombatTextDisplayFactory().CreateCombatTextDisplay("Raid Party", "Three archers", Color.red);
		Assert.Equal(new Vector3(0, 0, 1), text._nameMesh.transform.localScale);
		Assert.Equal(new Vector3(0, 0, 1), text._descriptionMesh.transform.localScale);
		for (int frame = 0; frame < 10; frame++) PlayerLoop.Frame();
		Assert.True(text._descriptionMesh.transform.localScale.x > 0.5f);
	}

	[Fact]
	public void Card_GreyedForTheTargetPickAndBackAfter_StaysGreyWhenItCanNoLongerBeAfforded()
	{
		// Card descriptions hang from the scene's description anchor.
		new GameObject("DescriptionAnchor");
		CardHand hand = (Object.Instantiate(Resources.Load("UI/CardHand")) as GameObject).GetComponent<CardHand>();
		PlayerLoop.Frame();
		WorldSpell heal = new WorldSpell("Heal", new NoCostActionPurchaser());
		hand.AddActiveAction(heal);
		hand.FinishAddingCards();
		SpellCard card = hand.GetComponentInChildren<SpellCard>();

		// A target pick greys the hand and gives it back as it was.
		hand.DeactivateCards();
		Assert.False(card.IsActive);
		hand.ReactivateAvailableCards();
		Assert.True(card.IsActive);

		// Once the card is greyed for its cost, the next target pick leaves it grey.
		hand.AddInactiveAction(heal);
		hand.DeactivateCards();
		hand.ReactivateAvailableCards();
		Assert.False(card.IsActive);
	}
}
