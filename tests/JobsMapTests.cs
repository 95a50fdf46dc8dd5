using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Jobs 6 to 10 of JOBS.md, played in the Game scene with input commands. Tile (x, y) lies at world
/// (26 (x - y), 13 (x + y)), where its grid box is hovered and clicked. On seed 1 the Lich starts on the
/// beach tile (44, 3) of a 50 x 30 map, with a Farmstead at (45, 5) and water at (41, 3); on seed 4 it
/// starts at (19, 6) of a 30 x 50 map whose capital is at (6, 45).
/// </summary>
public class JobsMapTests
{
	const string TutorialFinished = "isTutorialFinished=1\n";
	const string Shown = "textcolor=(0.00, 0.00, 0.00, 1.00)";

	static GameRun Game(int seed, string prefs, Game.CharacterType type = global::Game.CharacterType.None)
	{
		GameRun run = new GameRun("Game", seed, prefs);
		// Chosen after the run's reset and before the scene's first frame, where the Game reads it.
		BetweenSceneData.Instance._characterType = type;
		return run;
	}

	static string At(int x, int y)
	{
		return (26 * (x - y)) + " " + (13 * (x + y));
	}

	/// <summary>World x and y of each dumped object whose path matches the pattern.</summary>
	static float[][] All(string output, string pathPattern)
	{
		return Regex.Matches(output, "^" + pathPattern + @" \((-?[\d.]+), (-?[\d.]+),[^\n]*", RegexOptions.Multiline)
			.Select(m => new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) }).ToArray();
	}

	/// <summary>World x and y of the first dumped object at path.</summary>
	static float[] Pos(string output, string path)
	{
		float[][] found = All(output, Regex.Escape(path));
		Assert.True(found.Length > 0, "no " + path + " in:\n" + output);
		return found[0];
	}

	static string Point(float[] p)
	{
		return Math.Round(p[0]) + " " + Math.Round(p[1]);
	}

	/// <summary>The tile under a world point, as (x, y).</summary>
	static float[] Tile(float[] p)
	{
		return new[] { p[0] / 52 + p[1] / 26, p[1] / 26 - p[0] / 52 };
	}

	static float Distance(float[] a, float[] b)
	{
		return (float)Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[1] - b[1]) * (a[1] - b[1]));
	}

	/// <summary>The grid boxes lit as the path (shown, not hidden), as world points.</summary>
	static string[] Lit(string output)
	{
		return All(output, @"Grid/GridBox\(Clone\)\[\d+\]/Box(?=[^\n]*\) color=)").Select(Point).ToArray();
	}

	[Fact]
	public void NewGame_LoadsTheMapRestsOnTheCapitalThenFollowsThePlayerAndOpensWithTheClassEvent()
	{
		GameRun run = Game(4, TutorialFinished);
		string loading = run.Do("wait 0.5", "dump LoadingWords", "dump UICamera/Black");
		Assert.Contains("LoadingWords (0.00, -50.00, -1000.00) text=\"Loading...\"", loading);
		Assert.Contains("Black (0.00, 0.00, -900.00) color=(0.00, 0.00, 0.00, 1.00)", loading);

		// The camera rests on the capital, on the far side of the map's long axis from the player.
		string intro = run.Do("wait 1", "dump Main Camera(Clone)", "dump Lich(Clone)", "dump SoulsStuff(Clone)", "dump Tiles");
		float[] capital = Pos(intro, "Main Camera(Clone)"), start = Pos(intro, "Lich(Clone)");
		Assert.True(Math.Abs(Tile(capital)[1] - Tile(start)[1]) >= 30, "capital " + Point(Tile(capital)) + ", player " + Point(Tile(start)));
		Assert.Equal(-260f, Pos(intro, "SoulsStuff(Clone)")[1]);
		string tooltip = run.Do("hover " + Point(capital), "wait 0.3", "dump DescriptionAnchor");
		Assert.Contains("text=\"Capital City\" " + Shown, tooltip);
		Assert.Contains("text=\"Difficulty: Insane\" " + Shown, tooltip);
		// Locations (their art on a tile's Garnish) are placed by difficulty: Extreme nearest the capital, Low nearest the player.
		float[][] places = All(intro, @"Tiles/Tile\(Clone\)\[\d+\]/Garnish(?=.*tex=_locationTexture)").Where(p => Point(p) != Point(capital)).ToArray();
		Assert.Contains("text=\"Difficulty: Extreme\" " + Shown, run.Do("hover " + Point(places.OrderBy(p => Distance(p, capital)).First()), "wait 0.3", "dump DescriptionAnchor"));
		Assert.Contains("text=\"Difficulty: Low\" " + Shown, run.Do("hover " + Point(places.OrderBy(p => Distance(p, start)).First()), "wait 0.3", "dump DescriptionAnchor"));

		// Then it follows the player, the panels have slid in and the Lich's opening event is up.
		string game = run.Do("wait 5.5", "dump");
		Assert.Equal(Point(start), Point(Pos(game, "Main Camera(Clone)")));
		Assert.Equal(-64.5f, Pos(game, "SoulsStuff(Clone)")[1]);
		Assert.Contains("EventVisuals(Clone)/Title (0.00, 75.00, -102.00) text=\"Risen\"", game);
		// A 30 x 50 grid (1500 boxes), land with hills, forests, lakes and beaches in sight, fog elsewhere.
		Assert.Equal("-520 1014", Point(Pos(game, "Grid/GridBox(Clone)[1499]")));
		Assert.DoesNotContain("GridBox(Clone)[1500]", game);
		foreach (string art in new[] { "GrassCenter", "Hill", "ForestGrass", "Lake", "GrassBeach", "Water" })
		{
			Assert.Contains("tex=" + art, game);
		}
		float[][] seen = All(game, @"Tiles/Tile\(Clone\)\[\d+\]/Base").Select(Tile).ToArray();
		Assert.Contains(Point(Tile(start)), seen.Select(Point));
		Assert.All(seen, t => Assert.True(Math.Min(Distance(t, Tile(start)), Distance(t, Tile(capital))) <= 6.1f, Point(t)));

		// The capital is placed on other seeds too.
		foreach (int seed in new[] { 1, 2, 3 })
		{
			run = Game(seed, TutorialFinished);
			capital = Pos(run.Do("wait 1.2", "dump Main Camera(Clone)"), "Main Camera(Clone)");
			Assert.Contains("text=\"Capital City\" " + Shown, run.Do("hover " + Point(capital), "wait 0.3", "dump DescriptionAnchor"));
		}

		// A tutorial run takes a fixed seed (seed 1 draws 23) and keeps the panels out.
		string tutorial = Game(1, "").Do("wait 1.2", "dump Lich(Clone)", "dump Main Camera(Clone)", "wait 6", "dump SoulsStuff(Clone)", "dump EventVisuals(Clone)/Title");
		string fixedSeed = Game(23, TutorialFinished).Do("wait 1.2", "dump Lich(Clone)", "dump Main Camera(Clone)");
		Assert.Equal(Point(Pos(fixedSeed, "Lich(Clone)")), Point(Pos(tutorial, "Lich(Clone)")));
		Assert.Equal(Point(Pos(fixedSeed, "Main Camera(Clone)")), Point(Pos(tutorial, "Main Camera(Clone)")));
		Assert.Equal(-260f, Pos(tutorial, "SoulsStuff(Clone)")[1]);
		Assert.Contains("text=\"Risen\"", tutorial);
	}

	[Fact]
	public void HoverTile_ShowsThePathFromThePlayerAndALocationsNameAndDifficulty()
	{
		GameRun run = Game(1, TutorialFinished);
		run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1");

		string farm = run.Do("hover " + At(45, 5), "wait 0.3", "dump Grid", "dump DescriptionAnchor");
		Assert.Equal(new[] { At(45, 4), At(45, 5) }, Lit(farm));
		Assert.Matches(@"/Title \(1040\.00, [\d.]+, [-\d.]+\) text=""Farmstead"" textcolor=\(0.00, 0.00, 0.00, 1.00\)", farm);
		Assert.Matches(@"/Description \(1040\.00, [\d.]+, [-\d.]+\) text=""Difficulty: Low"" textcolor=\(0.00, 0.00, 0.00, 1.00\)", farm);

		string beach = run.Do("hover " + At(44, 8), "wait 0.3", "dump Grid", "dump DescriptionAnchor");
		Assert.Equal(new[] { At(44, 4), At(44, 5), At(44, 6), At(44, 7), At(44, 8) }, Lit(beach));
		Assert.DoesNotContain(Shown, beach);

		// A click on the Lich's own tile goes nowhere, and the path still follows the mouse.
		string own = run.Do("click " + At(44, 3), "hover " + At(45, 5), "wait 0.3", "dump Grid");
		Assert.Equal(new[] { At(45, 4), At(45, 5) }, Lit(own));
	}

	[Fact]
	public void Move_WalksOneTilePerTurnRevealingTilesWhileARaidPartyTakesItsTurns()
	{
		GameRun run = Game(1, TutorialFinished);
		run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1");
		string far = "Tiles/Tile(Clone)[" + (44 * 30 + 14) + "]/Base";
		Assert.Contains("dump: " + far + " is not active", run.Do("dump " + far));

		// A click on the water, off the lit path, does nothing.
		string mistake = run.Do("hover " + At(44, 8), "click " + At(41, 3), "wait 1", "dump Lich(Clone)", "dump SorcererGameModule(Clone)/NotorietyBar/Text");
		Assert.Equal(At(44, 3), Point(Pos(mistake, "Lich(Clone)")));
		Assert.Contains("text=\"0/130\"", mistake);

		// Five tiles up the beach take five turns, and the light moves with the Lich.
		float firstStep = Tile(Pos(run.Do("click " + At(44, 8), "wait 0.2", "dump Lich(Clone)"), "Lich(Clone)"))[1];
		Assert.InRange(firstStep, 3.01f, 4f);
		string walk = run.Do("wait 2.3", "dump Lich(Clone)", "dump SorcererGameModule(Clone)/NotorietyBar/Text", "dump " + far);
		Assert.Equal(At(44, 8), Point(Pos(walk, "Lich(Clone)")));
		Assert.Contains("text=\"5/130\"", walk);
		Assert.Contains(far + " (780.00, 754.00, 0.00) tex=", walk);

		// Walking on is cut short by a story event; after driving the pilgrims off, the notoriety of the
		// next step raises a raid party, which stops the Lich and then steps towards it between the
		// Lich's steps until they meet in a fight.
		Assert.Contains("text=\"Pilgrims\"", run.Do("click -624 390", "wait 3", "dump EventVisuals(Clone)/Title"));
		string before = run.Do("click EventVisuals(Clone)/EventButton(Clone)[1]", "click -624 390", "wait 1", "dump Lich(Clone)", "dump Archer(Clone)");
		string after = run.Do("click -624 390", "wait 0.8", "dump Lich(Clone)", "dump Archer(Clone)");
		Assert.NotEqual(Point(Pos(before, "Lich(Clone)")), Point(Pos(after, "Lich(Clone)")));
		Assert.NotEqual(Point(Pos(before, "Archer(Clone)")), Point(Pos(after, "Archer(Clone)")));
		Assert.True(Distance(Pos(after, "Archer(Clone)"), Pos(after, "Lich(Clone)")) < Distance(Pos(before, "Archer(Clone)"), Pos(before, "Lich(Clone)")));
		Assert.Contains("CombatVisuals(Clone)/Archer ", run.Do("wait 1", "dump CombatVisuals(Clone)"));
	}

	[Fact]
	public void Turns_AddNotorietyAndGoldPerTurnToTheirBarsAndTexts()
	{
		GameRun run = Game(1, TutorialFinished, global::Game.CharacterType.Psychomancer);
		string start = run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 1", "dump SorcererGameModule(Clone)");
		Assert.Contains("NotorietyBar/Text (20.00, 80.00, -10.00) text=\"0/130\"", start);
		Assert.Contains("GoldBar/Text (20.00, 68.00, -10.00) text=\"0/1000\"", start);
		Assert.Contains("NotorietyDelta (82.00, 80.00, -1.00) text=\"+1\"", start);
		Assert.Contains("GoldDelta (82.00, 68.00, -1.00) text=\"+1\"", start);

		string turns = run.Do("click " + At(44, 8), "wait 2.5", "dump SorcererGameModule(Clone)");
		Assert.Contains("NotorietyBar/Text (20.00, 80.00, -10.00) text=\"5/130\"", turns);
		Assert.Contains("GoldBar/Text (20.00, 68.00, -10.00) text=\"5/1000\"", turns);
		Assert.True(Pos(turns, "SorcererGameModule(Clone)/NotorietyBar/Full")[0] > Pos(start, "SorcererGameModule(Clone)/NotorietyBar/Full")[0]);
		Assert.True(Pos(turns, "SorcererGameModule(Clone)/GoldBar/Full")[0] > Pos(start, "SorcererGameModule(Clone)/GoldBar/Full")[0]);
	}

	[Fact]
	public void Location_RunsItsEventOnArrivalWithChoicesAndGivesTheChosenRewardsInOrder()
	{
		GameRun run = Game(1, TutorialFinished);
		run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 1");
		string farm = run.Do("click " + At(45, 5), "wait 2.5", "dump EventVisuals(Clone)", "dump SoulsStuff(Clone)/Souls");
		Assert.Contains("EventVisuals(Clone)/Title (0.00, 75.00, -102.00) text=\"Farmstead\"", farm);
		Assert.Contains("text=\"Frightened farmers watch you from their fields.\"", farm);
		Assert.Contains("EventButton(Clone)[0]/Story (0.00, 7.00, -103.00) text=\"Raid the farm.\"", farm);
		Assert.Contains("EventButton(Clone)[2]/Story (0.00, -39.00, -103.00) text=\"Move on.\"", farm);
		Assert.DoesNotContain("EventButton(Clone)[3]", farm);
		// While the event is open, its blocker takes a click on the map: the Lich stays.
		Assert.Equal(At(45, 5), Point(Pos(run.Do("click " + At(44, 3), "wait 1", "dump Lich(Clone)"), "Lich(Clone)")));
		// Buying the harvest costs 10 gold, which the Lich lacks: dimmed, and a click on it is ignored.
		Assert.Contains("EventButton(Clone)[1]/Background (0.00, -20.00, -102.00) color=(0.50, 0.50, 0.50, 1.00)", farm);
		Assert.DoesNotContain("EventButton(Clone)[0]/Background (0.00, 3.00, -102.00) color=", farm);
		Assert.Contains("text=\"Farmstead\"", run.Do("click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 0.5", "dump EventVisuals(Clone)/Title"));

		// Raiding gives its fight first; the souls after it wait for the fight's end.
		string raid = run.Do("click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 1.5", "dump CombatVisuals(Clone)", "dump SoulsStuff(Clone)/Souls");
		Assert.Contains("CombatVisuals(Clone)/Militia[1] ", raid);
		Assert.Contains("SoulsStuff(Clone)/Souls (160.00, -46.50, -2.00) text=\"0\"", raid);
	}
}
