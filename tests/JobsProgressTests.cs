using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 15-19 and 23 of JOBS.md, played through the scenes with input commands: learning spells,
/// artifacts, the army, the class mechanics, stories and the debug scenes.
/// </summary>
public class JobsProgressTests : IDisposable
{
	const string kUnlocked = "isTutorialFinished=1\nisBattlemageUnlocked=1\nisPsychomancerUnlcoked=1\nisIllusionistUnlocked=1\nisArchmageUnlocked=1\n";
	const string kChoice = "click EventVisuals(Clone)/EventButton(Clone)";

	/// <summary>The class chosen on the title survives scene loads, as in the game; each run starts without one.</summary>
	public JobsProgressTests()
	{
		BetweenSceneData.Instance = new BetweenSceneData();
	}

	public void Dispose()
	{
		BetweenSceneData.Instance = new BetweenSceneData();
	}

	/// <summary>The text the last dumped line of that object shows, or null.</summary>
	static string Text(string output, string path)
	{
		MatchCollection found = Regex.Matches(output, "^" + Regex.Escape(path) + @" \(.*? text=""([^""]*)""", RegexOptions.Multiline);
		return found.Count == 0 ? null : found[found.Count - 1].Groups[1].Value;
	}

	static int Number(string output, string path)
	{
		return int.Parse(Text(output, path).Split('/')[0]);
	}

	static int Mana(string output)
	{
		int total = 0;
		foreach (string type in new[] { "Fire", "Earth", "Water" }) total += Number(output, "ManaUI(Clone)/" + type + "Text");
		return total;
	}

	/// <summary>A game of that class started from the title, with its opening event on screen.</summary>
	static GameRun StartFromTitle(string characterClass, int seed)
	{
		GameRun run = new GameRun("MainMenu", seed, kUnlocked);
		run.Do("wait 1", "click Buttons/" + characterClass, "wait 9");
		return run;
	}

	/// <summary>The debug fight (Skeleton and Zombie) with that class, at the sorcerer's first pick.</summary>
	static GameRun StartTestCombat(Game.CharacterType characterClass)
	{
		GameRun run = new GameRun("TestCombat", 1);
		// Chosen after the run's reset and before the scene's first frame, where the Game reads it.
		BetweenSceneData.Instance._characterType = characterClass;
		run.Do("wait 8");
		return run;
	}

	[Fact]
	public void Job15_SpellPointOpensAChoiceInGainSpells_AndTheChosenSpellJoinsItsHand()
	{
		GameRun run = StartFromTitle("Battlemage", 1);
		string output = run.Do(kChoice + "[0]", "wait 1", "click SpellsArtifactsTabs(Clone)/Tab(Clone)[1]", "wait 1", "dump SpellsArtifactsTabs(Clone)", "dump SpellList(Clone)");
		Assert.Equal("Gain\\nSpells\\n(1)", Text(output, "SpellsArtifactsTabs(Clone)/Tab(Clone)[1]/Label"));
		// The open choices are the green names.
		Match open = Regex.Match(output, @"^(SpellList\(Clone\)/SpellListOption\(Clone\)\[\d+\])/Name .*color=\(0\.00, 0\.50, 0\.00, 1\.00\) text=""([^""]+)""", RegexOptions.Multiline);
		Assert.True(open.Success, "no spell can be chosen");
		string hand = "^(Combat|World)Spells/" + Regex.Escape(open.Groups[2].Value) + "SpellCard ";
		Assert.DoesNotMatch(new Regex(hand, RegexOptions.Multiline), run.Do("dump CombatSpells", "dump WorldSpells"));

		output = run.Do("click " + open.Groups[1].Value, "wait 1", "dump CombatSpells", "dump WorldSpells", "dump SpellsArtifactsTabs(Clone)");
		Assert.Matches(new Regex(hand, RegexOptions.Multiline), output);
		Assert.Equal("Gain\\nSpells", Text(output, "SpellsArtifactsTabs(Clone)/Tab(Clone)[1]/Label"));
	}

	[Fact]
	public void Job16_PickingOneOfThreeArtifacts_AppliesItAndListsItInTheArtifactsTab()
	{
		GameRun run = StartFromTitle("Archmage", 7);
		string output = run.Do(kChoice + "[0]", "wait 1", "dump ArtifactPickingPopup(Clone)", "dump SorcererGameModule(Clone)/HealthBar");
		Assert.Equal(3, Regex.Matches(output, @"^ArtifactPickingPopup\(Clone\)/Slot\d/\w+\(Clone\) ", RegexOptions.Multiline).Count);
		Match offer = Regex.Match(output, @"^(ArtifactPickingPopup\(Clone\)/Slot1/(\w+)\(Clone\)) ", RegexOptions.Multiline);
		Assert.Equal("Sapphire Cloak", Text(output, "ArtifactPickingPopup(Clone)/Name1"));
		Assert.Equal("8/8", Text(output, "SorcererGameModule(Clone)/HealthBar/Text"));

		output = run.Do("click " + offer.Groups[1].Value, "wait 2", "click SpellsArtifactsTabs(Clone)/Tab(Clone)[0]", "wait 1", "dump ArtifactSheet(Clone)", "dump SorcererGameModule(Clone)/HealthBar");
		// The cloak adds 5 to the sorcerer's maximum health.
		Assert.Equal("8/13", Text(output, "SorcererGameModule(Clone)/HealthBar/Text"));
		Assert.Contains("ArtifactSheet(Clone)/" + offer.Groups[2].Value + "(Clone) ", output);
	}

	[Fact]
	public void Job17_ArmyTabListsTheFormation_ASummonShowsThere_AndLeavesItWhenItDies()
	{
		GameRun run = StartTestCombat(Game.CharacterType.Illusionist);
		string output = run.Do("dump ArmySheet(Clone)", "click CombatSpells/Summon ShadowSpellCard", "wait 0.5", "click EndTurnButton(Clone)", "wait 10", "dump ArmySheet(Clone)", "dump ArmyStatsTabs(Clone)");
		Assert.Single(Regex.Matches(output, "^ArmySheet\\(Clone\\)/ArmySheetEntry", RegexOptions.Multiline));
		Assert.StartsWith("Trap  HP 1/1", Text(output, "ArmySheet(Clone)/ArmySheetEntry(Clone)"));
		Assert.Equal("Army\\n(1/5)", Text(output, "ArmyStatsTabs(Clone)/Tab(Clone)/Label"));

		// Enemies that strike the trap destroy it.
		output = run.Do("click CombatSpells/Fire SpearSpellCard", "wait 0.5", "click CombatVisuals(Clone)/Skeleton", "wait 0.5", "click EndTurnButton(Clone)", "wait 10", "dump ArmySheet(Clone)", "dump ArmyStatsTabs(Clone)");
		Assert.DoesNotContain("ArmySheetEntry", output);
		Assert.Equal("Army\\n(0/5)", Text(output, "ArmyStatsTabs(Clone)/Tab(Clone)/Label"));
	}

	[Theory]
	[InlineData("Lich")]
	[InlineData("Battlemage")]
	[InlineData("Psychomancer")]
	[InlineData("Illusionist")]
	[InlineData("Archmage")]
	public void Job18_EachClassHasItsMechanic(string characterClass)
	{
		GameRun run;
		string before, after;
		switch (characterClass)
		{
		case "Lich":
			// Magic Dart: 2 damage to a front enemy, and a killing blow gives 1 mana.
			run = StartTestCombat(Game.CharacterType.Lich);
			before = run.Do("click CombatSpells/Magic DartSpellCard", "wait 0.5", "click CombatVisuals(Clone)/Skeleton", "wait 0.5", "dump ManaUI(Clone)", "click EndTurnButton(Clone)");
			after = run.Do("wait 10", "dump CombatVisuals(Clone)", "dump ManaUI(Clone)");
			Assert.DoesNotContain("CombatVisuals(Clone)/Skeleton", after);
			Assert.Equal(Mana(before) + 1, Mana(after));
			break;
		case "Battlemage":
			// The Rod of Blood turns damage taken into mana; Bash hits as hard as the souls held, which
			// the first farm's raid gives.
			run = StartFromTitle("Battlemage", 1);
			before = run.Do(kChoice + "[1]", "wait 0.5", "click Grid/GridBox(Clone)[1286]/Box", "wait 1.5", kChoice + "[0]", "wait 1",
				"click CombatSpells/Explosive SparksSpellCard", "wait 0.5", "click EndTurnButton(Clone)", "wait 7",
				"click Grid/GridBox(Clone)[1223]/Box", "wait 2.5", kChoice + "[0]", "wait 1",
				"dump ArtifactSheet(Clone)", "dump SoulsStuff(Clone)/Souls", "dump ManaUI(Clone)", "dump CombatVisuals(Clone)");
			Assert.Contains("ArtifactSheet(Clone)/RodOfBlood(Clone) ", before);
			Assert.Equal("5", Text(before, "SoulsStuff(Clone)/Souls"));
			Assert.Equal("1/1", Text(before, "CombatVisuals(Clone)/Militia[0]/CombatCharacterStatsView(Clone)/HP"));
			after = run.Do("click CombatSpells/BashSpellCard", "wait 0.5", "click CombatVisuals(Clone)/Militia[0]", "wait 0.5", "click EndTurnButton(Clone)", "wait 8", "dump CombatVisuals(Clone)", "dump ManaUI(Clone)");
			Assert.DoesNotContain("Militia[", after);
			string hp = "CombatVisuals(Clone)/Battle Mage/CombatCharacterStatsView(Clone)/HP";
			Assert.True(Number(after, hp) < Number(before, hp));
			Assert.Equal(Mana(before) + Number(before, hp) - Number(after, hp), Mana(after));
			break;
		case "Psychomancer":
			// Summons paid beyond the mana held fill the psychometer; going over 100 brings a psychosis.
			run = StartFromTitle("Psychomancer", 3);
			string cast = "click WorldSpells/Summon AkhlutSpellCard";
			before = run.Do(kChoice + "[0]", "wait 1", "click SpellTabs(Clone)/Tab(Clone)[1]", "wait 1", "dump SorcererGameModule(Clone)/PsychometerBar");
			Assert.Equal("0/100", Text(before, "SorcererGameModule(Clone)/PsychometerBar/Text"));
			before = run.Do(cast, "wait 1", "dump SorcererGameModule(Clone)/PsychometerBar");
			Assert.True(Number(before, "SorcererGameModule(Clone)/PsychometerBar/Text") > 0);
			after = run.Do(cast, "wait 1", cast, "wait 1", cast, "wait 1", "dump EventVisuals(Clone)");
			Assert.Contains(Text(after, "EventVisuals(Clone)/Title"), new[] { "Bloodlust", "The Stranger" });
			break;
		case "Illusionist":
			// Shadow mana pays the Illusionist's shadow spells.
			run = StartTestCombat(Game.CharacterType.Illusionist);
			before = run.Do("dump ManaUI(Clone)/ShadowManaUI(Clone)");
			after = run.Do("click CombatSpells/Summon ShadowSpellCard", "wait 0.5", "dump ManaUI(Clone)/ShadowManaUI(Clone)");
			Assert.Equal("3", Text(before, "ManaUI(Clone)/ShadowManaUI(Clone)/ShadowText"));
			Assert.Equal("1", Text(after, "ManaUI(Clone)/ShadowManaUI(Clone)/ShadowText"));
			break;
		case "Archmage":
			// Every spell cast adds arcane, which pays the Archmage's arcane spells.
			run = StartFromTitle("Archmage", 1);
			before = run.Do(kChoice + "[1]", "wait 1", "click SpellTabs(Clone)/Tab(Clone)[1]", "wait 1", "dump SorcererGameModule(Clone)/ArcaneBar");
			after = run.Do("click WorldSpells/Summon KeelutSpellCard", "wait 1", "dump SorcererGameModule(Clone)/ArcaneBar");
			Assert.Equal("6/20", Text(before, "SorcererGameModule(Clone)/ArcaneBar/Text"));
			Assert.Equal("7/20", Text(after, "SorcererGameModule(Clone)/ArcaneBar/Text"));
			break;
		}
	}

	[Fact]
	public void Job19_APositiveAndANegativeStoryAreChosen_AndTheirMomentsFireWhenTheirConstraintsHold()
	{
		GameRun run = new GameRun("MainMenu", 1, kUnlocked);
		string output = run.Do("wait 1", "click Buttons/Illusionist", "wait 9");
		Assert.Contains("Beginning story Pilgrims", output);
		Assert.Contains("Beginning story Plague", output);

		// Stealing the purse brings notoriety into the pilgrims' range; their event comes with the next turn.
		output = run.Do(kChoice + "[0]", "wait 1", "click Grid/GridBox(Clone)[206]/Box", "wait 3", "dump EventVisuals(Clone)");
		Assert.Equal("Pilgrims", Text(output, "EventVisuals(Clone)/Title"));

		// Welcoming them sets the story variable: the next turn a mercenary joins.
		Assert.DoesNotContain("Mercenary", run.Do(kChoice + "[0]", "wait 1", "dump ArmySheet(Clone)"));
		output = run.Do("click Grid/GridBox(Clone)[203]/Box", "wait 3", "dump ArmySheet(Clone)");
		Assert.StartsWith("Mercenary", Text(output, "ArmySheet(Clone)/ArmySheetEntry(Clone)"));
	}

	[Theory]
	[InlineData("TestCombat")]
	[InlineData("BorderTest")]
	[InlineData("EventVisualsTest")]
	[InlineData("GraphLineTest")]
	public void Job23_EachDebugSceneShowsWhatItBuilds(string scene)
	{
		GameRun run = new GameRun(scene, 1);
		string output = run.Do(scene == "TestCombat" ? "wait 8" : "wait 0.5", "dump");
		switch (scene)
		{
		case "TestCombat":
			// The Debug/CombatTester encounter against the sorcerer.
			Assert.Equal("1/1", Text(output, "CombatVisuals(Clone)/Skeleton/CombatCharacterStatsView(Clone)/HP"));
			Assert.Equal("1/1", Text(output, "CombatVisuals(Clone)/Zombie/CombatCharacterStatsView(Clone)/HP"));
			Assert.Equal("10/10", Text(output, "CombatVisuals(Clone)/Lich/CombatCharacterStatsView(Clone)/HP"));
			Assert.Contains("EndTurnButton(Clone) (", output);
			break;
		case "BorderTest":
			// A 200 x 100 border: four corners, two top/bottom and two side pieces.
			Assert.Equal(4, Regex.Matches(output, @"^BorderTest/TopLeft\(Clone\)\[\d\] \((-100|100)\.00, (-50|50)\.00", RegexOptions.Multiline).Count);
			Assert.Equal(2, Regex.Matches(output, @"^BorderTest/Top\(Clone\)\[\d\] \(0\.00, (-50|50)\.00", RegexOptions.Multiline).Count);
			Assert.Equal(2, Regex.Matches(output, @"^BorderTest/Left\(Clone\)\[\d\] \((-100|100)\.00, 0\.00", RegexOptions.Multiline).Count);
			break;
		case "EventVisualsTest":
			Assert.Equal("The Stranger", Text(output, "EventVisuals(Clone)/Title"));
			Assert.Equal("Follow.", Text(output, "EventVisuals(Clone)/EventButton(Clone)[0]/Story"));
			Assert.Equal(3, Regex.Matches(output, @"^EventVisuals\(Clone\)/EventButton\(Clone\)\[\d\] ", RegexOptions.Multiline).Count);
			break;
		case "GraphLineTest":
			// Two random walks of 1000 points, red and blue, under the title.
			Assert.Equal("Notoriety", Text(output, "Graph(Clone)/Title"));
			Assert.Matches(new Regex(@"^Graph\(Clone\)/GraphLine\(Clone\)\[0\] .* line=1000 points linecolor=\(1\.00, 0\.00, 0\.00", RegexOptions.Multiline), output);
			Assert.Matches(new Regex(@"^Graph\(Clone\)/GraphLine\(Clone\)\[1\] .* line=1000 points linecolor=\(0\.00, 0\.00, 1\.00", RegexOptions.Multiline), output);
			Assert.Equal("1000", Text(output, "Graph(Clone)/GraphNumber(Clone)[5]"));
			break;
		}
	}
}
