using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 11 to 14 of JOBS.md (combat, raid parties, souls, world spells), played from the title or the
/// Game scene with input commands. On the tutorial's map (fresh prefs, seed 1) the Lich starts at
/// (364, 338) next to a Farmstead at (390, 403).
/// </summary>
public class JobsCombatTests
{
	const string TutorialFinished = "isTutorialFinished=1\n";

	static GameRun Run(string scene, int seed, string prefs)
	{
		BetweenSceneData.Instance = new BetweenSceneData();
		return new GameRun(scene, seed, prefs);
	}

	/// <summary>The text shown at path in its last dump.</summary>
	static string Text(string output, string path)
	{
		MatchCollection found = Regex.Matches(output, "^" + Regex.Escape(path) + @" \([^)]*\)[^\n]* text=""([^""]*)""", RegexOptions.Multiline);
		Assert.True(found.Count > 0, "no text at " + path + " in:\n" + output);
		return found[found.Count - 1].Groups[1].Value;
	}

	/// <summary>World x and y of path in its last dump.</summary>
	static float[] Pos(string output, string path)
	{
		MatchCollection found = Regex.Matches(output, "^" + Regex.Escape(path) + @" \((-?[\d.]+), (-?[\d.]+),", RegexOptions.Multiline);
		Assert.True(found.Count > 0, "no " + path + " in:\n" + output);
		Match last = found[found.Count - 1];
		return new[] { float.Parse(last.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(last.Groups[2].Value, CultureInfo.InvariantCulture) };
	}

	/// <summary>World x and y of the first tile lit for picking in a dump of the Grid.</summary>
	static float[] LitTile(string output)
	{
		Match lit = Regex.Match(output, @"^Grid/GridBox\(Clone\)\[\d+\]/Box \((-?[\d.]+), (-?[\d.]+), [^)]*\) color=\(1.00, 1.00, 1.00, 0.20\)", RegexOptions.Multiline);
		Assert.True(lit.Success, "no lit tile in:\n" + output);
		return new[] { float.Parse(lit.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(lit.Groups[2].Value, CultureInfo.InvariantCulture) };
	}

	/// <summary>
	/// A Battlemage on seed 28 (Summon Fire Imp and Step on offer) trains, learns the spell at option of the
	/// Gain Spells tab and clicks its world card; returns the mana once learnt and the Grid once clicked.
	/// </summary>
	static string LearnAndPick(GameRun run, int option, string spell)
	{
		string path = "SpellList(Clone)/SpellListOption(Clone)[" + option + "]";
		string learnt = run.Do("wait 1", "click Buttons/Battlemage", "wait 11", "click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 1",
			"click SpellsArtifactsTabs(Clone)/Tab(Clone)[1]", "wait 1", "click " + path, "wait 1", "dump " + path + "/Name", "dump ManaUI(Clone)",
			"click WorldSpells/" + spell + "SpellCard", "wait 0.5", "dump Grid");
		Assert.Equal(spell, Text(learnt, path + "/Name"));
		return learnt;
	}

	static int Mana(string output)
	{
		return int.Parse(Text(output, "ManaUI(Clone)/FireText")) + int.Parse(Text(output, "ManaUI(Clone)/EarthText")) + int.Parse(Text(output, "ManaUI(Clone)/WaterText"));
	}

	[Fact]
	public void Combat_FromAnEvent_CardsAndTargetsThenFirstStrikesEnemiesAndReinforcementsUntilWon()
	{
		GameRun run = Run("MainMenu", 1, TutorialFinished + "isIllusionistUnlocked=1\n");
		run.Do("wait 1", "click Buttons/Illusionist", "wait 11", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1", "click -494 403", "wait 5");
		string open = run.Do("click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 2", "dump CombatVisuals(Clone)");
		Assert.Contains("CombatVisuals(Clone)/Militia[0] (-20.00, 45.00, -20.00)", open);
		Assert.Contains("CombatVisuals(Clone)/Militia[1] (20.00, 45.00, -20.00)", open);
		Assert.Equal("10/10", Text(open, "CombatVisuals(Clone)/Illusionist/CombatCharacterStatsView(Clone)/HP"));

		// A combo of two cards, each paid when picked: Fire Spear (first strike) at the left Militia and
		// Summon Shadow. The spear kills before the enemies act, and the dead is taken off the board.
		string picked = run.Do("click CombatSpells/Fire SpearSpellCard", "wait 0.3", "click CombatVisuals(Clone)/Militia[0]", "wait 0.3",
			"click CombatSpells/Summon ShadowSpellCard", "wait 0.3", "dump ManaUI(Clone)");
		Assert.Equal("3", Text(picked, "ManaUI(Clone)/FireText"));
		Assert.Equal("1", Text(picked, "ManaUI(Clone)/ShadowManaUI(Clone)/ShadowText"));
		// Once the turn is ended, a click on a combo card no longer gives its mana back.
		string ended = run.Do("click EndTurnButton(Clone)", "click CombatSpells/Fire SpearSpellCard", "wait 1", "dump CombatVisuals(Clone)/State", "dump ManaUI(Clone)");
		Assert.Equal("First Strike", Text(ended, "CombatVisuals(Clone)/State"));
		Assert.Equal("3", Text(ended, "ManaUI(Clone)/FireText"));
		string round = run.Do("wait 1", "dump CombatVisuals(Clone)");
		Assert.Equal("Combat Round", Text(round, "CombatVisuals(Clone)/State"));
		Assert.Contains("CombatVisuals(Clone)/Militia (0.00, 45.00, -20.00)", round);

		// The Militia left hits the Illusionist; at the turn's end the summoned shadow joins the fight.
		string reinforced = run.Do("wait 6", "dump CombatVisuals(Clone)");
		Assert.Equal("Reinforcements", Text(reinforced, "CombatVisuals(Clone)/State"));
		Assert.Equal("9/10", Text(reinforced, "CombatVisuals(Clone)/Illusionist/CombatCharacterStatsView(Clone)/HP"));
		Assert.Contains("CombatVisuals(Clone)/Trap (20.00, 5.00, -20.00)", reinforced);

		// The last Militia falls: the fight closes and gives its souls (2) and the event's (3).
		string won = run.Do("click CombatSpells/Fire SpearSpellCard", "wait 0.3", "click CombatVisuals(Clone)/Militia", "wait 0.3",
			"click EndTurnButton(Clone)", "wait 7", "dump CombatVisuals(Clone)", "dump SoulsStuff(Clone)/Souls");
		Assert.Contains("dump: no object CombatVisuals(Clone)", won);
		Assert.Equal("5", Text(won, "SoulsStuff(Clone)/Souls"));
	}

	[Fact]
	public void RaidParty_RisingNotorietySpawnsOneAtALocationThatChasesAndFightsOnContact_TheSorcerersDeathLoses()
	{
		// The camera rests on the capital first, far from the Lich: walking there lets turns pass until pilgrims come.
		GameRun run = Run("Game", 45, TutorialFinished);
		float[] capital = Pos(run.Do("wait 3", "dump Main Camera(Clone)"), "Main Camera(Clone)");
		run.Do("wait 5", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1", "click " + capital[0] + " " + capital[1], "wait 5");
		// Driving the pilgrims off gives 5 notoriety (15 in all), which passes a spawn mark.
		string spawned = run.Do("click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 0.5", "dump NotorietyMessage(Clone)",
			"dump SorcererGameModule(Clone)/NotorietyBar/Text", "dump Archer(Clone)", "dump Lich(Clone)");
		Assert.Contains("text=\"Raid Party Formed\"", spawned);
		Assert.Equal("15/130", Text(spawned, "SorcererGameModule(Clone)/NotorietyBar/Text"));
		float[] start = Pos(spawned, "Archer(Clone)");
		string at = start[0] + " " + start[1];
		Assert.Contains("text=\"Farmstead\" textcolor=(0.00, 0.00, 0.00, 1.00)", run.Do("hover " + at, "wait 0.3", "dump DescriptionAnchor"));

		// The Lich walks towards that farm; the party steps towards it each turn and they meet in a fight.
		string contact = run.Do("click " + at, "wait 4", "dump Archer(Clone)", "dump Lich(Clone)", "dump CombatVisuals(Clone)");
		Assert.Equal(Pos(contact, "Lich(Clone)"), Pos(contact, "Archer(Clone)"));
		Assert.NotEqual(start, Pos(contact, "Archer(Clone)"));
		Assert.Equal("1/1", Text(contact, "CombatVisuals(Clone)/Archer/CombatCharacterStatsView(Clone)/HP"));
		Assert.Equal("10/10", Text(contact, "CombatVisuals(Clone)/Lich/CombatCharacterStatsView(Clone)/HP"));

		// Ending the turns without a card lets the archer shoot 3 a turn, and the Lich's death loses.
		string hit = run.Do("click EndTurnButton(Clone)", "wait 5.5", "dump CombatVisuals(Clone)/Lich");
		Assert.Equal("7/10", Text(hit, "CombatVisuals(Clone)/Lich/CombatCharacterStatsView(Clone)/HP"));
		string lost = run.Do("click EndTurnButton(Clone)", "wait 5.5", "click EndTurnButton(Clone)", "wait 5.5", "click EndTurnButton(Clone)", "wait 6",
			"dump GameEndScreen(Clone)/Title");
		Assert.Equal("You died...", Text(lost, "GameEndScreen(Clone)/Title"));
		// No turn runs after the death: notoriety stays as it was.
		string notoriety = "dump SorcererGameModule(Clone)/NotorietyBar/Text";
		Assert.Equal(run.Do(notoriety), run.Do("wait 5", notoriety));
	}

	[Fact]
	public void Souls_HoldingConsumeTurnsSoulsIntoMana_HealSpendsTenToHealFullyAndEndsTheTurn()
	{
		GameRun run = Run("Game", 1, "");
		string fed = run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1", "dump SoulsStuff(Clone)/Souls", "dump ManaUI(Clone)");
		Assert.Equal("5", Text(fed, "SoulsStuff(Clone)/Souls"));
		// Hits come on the press, then after 0.7 and 1.2 seconds of holding: three souls, three mana.
		string consumed = run.Do("down SoulsStuff(Clone)/ConsumeSouls", "wait 1.3", "up", "wait 0.3", "dump SoulsStuff(Clone)/Souls", "dump ManaUI(Clone)");
		Assert.Equal("2", Text(consumed, "SoulsStuff(Clone)/Souls"));
		Assert.Equal(Mana(fed) + 3, Mana(consumed));

		// Raiding the farm brings the souls to 10 and costs the Lich 2 health.
		run = Run("Game", 1, "");
		run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1", "click 390 403", "wait 6", "click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 2",
			"click CombatSpells/Fire SpearSpellCard", "wait 0.3", "click CombatVisuals(Clone)/Militia[0]", "wait 0.3", "click EndTurnButton(Clone)", "wait 6",
			"click CombatSpells/Magic DartSpellCard", "wait 0.3", "click CombatVisuals(Clone)/Militia", "wait 0.3", "click EndTurnButton(Clone)", "wait 7");
		string before = run.Do("dump SoulsStuff(Clone)/Souls", "dump SorcererGameModule(Clone)");
		Assert.Equal("10", Text(before, "SoulsStuff(Clone)/Souls"));
		Assert.Equal("8/10", Text(before, "SorcererGameModule(Clone)/HealthBar/Text"));
		string healed = run.Do("click SoulsStuff(Clone)/Heal", "wait 1", "dump SoulsStuff(Clone)/Souls", "dump SorcererGameModule(Clone)");
		Assert.Equal("0", Text(healed, "SoulsStuff(Clone)/Souls"));
		Assert.Equal("10/10", Text(healed, "SorcererGameModule(Clone)/HealthBar/Text"));
		int turnsBefore = int.Parse(Text(before, "SorcererGameModule(Clone)/NotorietyBar/Text").Split('/')[0]);
		Assert.Equal((turnsBefore + 1) + "/130", Text(healed, "SorcererGameModule(Clone)/NotorietyBar/Text"));
	}

	[Fact]
	public void WorldSpells_CastSummonsHealsStepAndFireImpsOnAPickedTile_PayingTheirCosts()
	{
		// The Lich's world hand: Consume Souls (5 souls, heals) and Summon Keelut (2 earth).
		GameRun run = Run("Game", 1, "");
		string fed = run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1", "dump ManaUI(Clone)");
		string cast = run.Do("click WorldSpells/Consume SoulsSpellCard", "wait 0.5", "click WorldSpells/Summon KeelutSpellCard", "wait 1",
			"dump SoulsStuff(Clone)/Souls", "dump ManaUI(Clone)", "dump ArmySheet(Clone)");
		Assert.Contains("[audio] play Heal", cast);
		Assert.Equal("0", Text(cast, "SoulsStuff(Clone)/Souls"));
		Assert.Equal(int.Parse(Text(fed, "ManaUI(Clone)/EarthText")) - 2, int.Parse(Text(cast, "ManaUI(Clone)/EarthText")));
		Assert.Equal("Keelut  HP 2/2  Str 1", Text(cast, "ArmySheet(Clone)/ArmySheetEntry(Clone)"));

		// A Battlemage learns Step (1 water) and steps onto a lit tile within 5, which ends the turn.
		run = Run("MainMenu", 28, TutorialFinished + "isBattlemageUnlocked=1\n");
		string lit = LearnAndPick(run, 7, "Step");
		float[] tile = LitTile(lit);
		string stepped = run.Do("click " + tile[0] + " " + tile[1], "wait 1", "dump Battle Mage(Clone)", "dump ManaUI(Clone)/WaterText", "dump SorcererGameModule(Clone)/NotorietyBar/Text");
		Assert.Equal(tile, Pos(stepped, "Battle Mage(Clone)"));
		Assert.Equal(int.Parse(Text(lit, "ManaUI(Clone)/WaterText")) - 1, int.Parse(Text(stepped, "ManaUI(Clone)/WaterText")));
		Assert.Equal("1/130", Text(stepped, "SorcererGameModule(Clone)/NotorietyBar/Text"));

		// Or it learns Summon Fire Imp (1 fire): a fire imp appears on a picked lit tile next to it.
		run = Run("MainMenu", 28, TutorialFinished + "isBattlemageUnlocked=1\n");
		lit = LearnAndPick(run, 1, "Summon Fire Imp");
		tile = LitTile(lit);
		string summoned = run.Do("click " + tile[0] + " " + tile[1], "wait 1", "dump FireImp(Clone)", "dump ManaUI(Clone)/FireText");
		Assert.Equal(tile, Pos(summoned, "FireImp(Clone)"));
		Assert.Equal(int.Parse(Text(lit, "ManaUI(Clone)/FireText")) - 1, int.Parse(Text(summoned, "ManaUI(Clone)/FireText")));
	}
}
