/*
 * Drives the game through GameRun objects started on a named scene and given text commands (wait,
 * click, dump). Each call returns the dumped objects and logged audio lines as text, which the
 * tests match with strings and regular expressions. A run may start from prefs text whose flags
 * unlock classes or finish the tutorial, and a later run can be fed an earlier run's PrefsFile to
 * check what was saved. The constructor and Dispose bracket every test: errors written to
 * Console.Error are captured and must stay empty, and BetweenSceneData is reset on both sides.
 * CurrentMap and Click reach into the live scene for the two tests that steer the player on the
 * world map.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1-5 and 20-22 of shared/JOBS.md, played from the title and game scenes with input commands.
/// </summary>
public class JobsTitleTests : IDisposable
{
	/// <summary>
	/// Prefs text that sets the tutorial flag; tests append further flag lines to it, each ending
	/// in a newline so the lines stay separate.
	/// </summary>
	const string kFinished = "isTutorialFinished=1\n";
	/// <summary>
	/// The real error writer, kept so Dispose can put it back after the test swaps in _logged.
	/// </summary>
	readonly TextWriter _error = Console.Error;
	/// <summary>
	/// Collects everything written to Console.Error while the test runs; Dispose fails the test if
	/// it holds any text.
	/// </summary>
	readonly StringWriter _logged = new StringWriter();

	public JobsTitleTests()
	{
		// Redirected before any run starts, so every error the game code writes to Console.Error
		// during the test lands in _logged.
		Console.SetError(_logged);
		BetweenSceneData.Instance = new BetweenSceneData();
	}

	/// <summary>The class chosen on the title is static state: later tests must not inherit it.</summary>
	public void Dispose()
	{
		// The real writer is restored before the assert below, so a failing assert does not leave
		// Console.Error pointing at this test's buffer.
		Console.SetError(_error);
		BetweenSceneData.Instance = new BetweenSceneData();
		Assert.Equal("", _logged.ToString());
	}

	[Fact]
	public void TitleScreenShowsMapMusicAndButtonsAndIgnoresALockedClass()
	{
		// No prefs text is given here, so the run starts with nothing unlocked by flags and the
		// tutorial not finished.
		GameRun run = new GameRun("MainMenu");
		string title = run.Do("wait 1", "dump");
		// Each matching line is the Base child of one tile clone, so the count is the tile count:
		// a 40 by 40 map gives 1600.
		Assert.Equal(40 * 40, Regex.Matches(title, @"^Tiles/Tile\(Clone\)\[\d+\]/Base ", RegexOptions.Multiline).Count);
		Assert.Contains("[audio] play Title", title);
		foreach (string type in new[] { "Lich", "Battlemage", "Psychomancer", "Illusionist", "Archmage" })
			Assert.Contains("Buttons/" + type + "/Label", title);
		Assert.Contains("Buttons/Lich/Background (0.00, 780.00, -100.00) color=(0.40, 0.30, 0.60, 1.00)", title);
		// The locked Battlemage's colour is the Lich's scaled by 0.7: 0.40, 0.30 and 0.60 become
		// 0.28, 0.21 and 0.42.
		Assert.Contains("Buttons/Battlemage/Background (0.00, 690.00, -100.00) color=(0.28, 0.21, 0.42, 1.00)", title);
		Assert.Contains("Buttons/Archmage/UnlockText (0.00, 398.00, -102.00) text=\"Reach Extreme notoriety\"", title);
		// With no tutorial flag neither the daily challenge button nor the reset option is shown;
		// the reset test checks the same after its reset.
		Assert.DoesNotContain("Buttons/DailyChallenge", title);
		Assert.DoesNotContain("Options/ResetAll", title);

		// A locked class clicked does nothing: no click sound, no fade, no transition, no new scene.
		string clicked = run.Do("click Buttons/Battlemage", "wait 1.5", "dump Main Camera/Black", "dump Buttons/Battlemage");
		// No audio line at all means not even the click sound played for the locked button.
		Assert.DoesNotContain("[audio]", clicked);
		// Alpha 0.00 after 1.5 seconds shows the black overlay never began to fade in.
		Assert.Contains("color=(0.00, 0.00, 0.00, 0.00)", clicked);
		Assert.Contains("Buttons/Battlemage (0.00, 690.00, -100.00)", clicked);
	}

	[Fact]
	public void ClickingAnUnlockedClassFadesOutAndStartsTheGameAsThatClass()
	{
		// The Battlemage flag makes that button clickable, unlike in the test above.
		GameRun run = new GameRun("MainMenu", 1, kFinished + "isBattlemageUnlocked=1\n");
		string fading = run.Do("wait 1", "click Buttons/Battlemage", "wait 0.5", "dump Main Camera/Black", "dump Title", "dump Buttons/Lich");
		// Half a second into the fade the overlay's alpha must have a first decimal of 1 to 9,
		// that is between 0.10 and 0.99.
		Assert.Matches(@"Main Camera/Black .* color=\(0\.00, 0\.00, 0\.00, 0\.[1-9]", fading);
		// The title's y must be 970 to 999 or a four-digit value, so it has moved upward while the
		// fade runs.
		Assert.Matches(@"Title \(0\.00, (9[7-9]\d|1\d{3})\.", fading);
		Assert.Matches(@"Buttons/Lich \(0\.00, [1-7]\d\d\.", fading);

		// Nine more seconds take the run into the game: the menu Buttons object no longer exists
		// and the Game object and the opening event are present.
		string game = run.Do("wait 9", "dump Buttons", "dump Game", "dump EventVisuals(Clone)/Title");
		Assert.Contains("dump: no object Buttons", game);
		Assert.Contains("Game (0.00, 0.00, 0.00)", game);
		Assert.Contains("text=\"The Blade\"", game);
	}

	[Fact]
	public void TheDailyChallengeGivesTheSameMapAndClassWhateverTheSeed()
	{
		// The same clicks with seeds 1 and 2; if the daily challenge took its map or class from
		// the seed, the two dumps would differ.
		string[] runs = new[] { 1, 2 }.Select(seed => new GameRun("MainMenu", seed, kFinished).Do("wait 0.5", "click Buttons/DailyChallenge", "wait 5", "dump")).ToArray();
		// Keeps only tile Base lines and the chosen class's character clone line, so only the map
		// and class are compared.
		string[] maps = runs.Select(o => string.Join("\n", Regex.Matches(o, @"^(Tiles/.*/Base .*|(Lich|Battle Mage|Psychomancer|Illusionist|Archmage)\(Clone\) .*)$", RegexOptions.Multiline).Select(m => m.Value))).ToArray();
		// Guards against a trivial pass: both runs could match by having no map, so a character
		// clone and over 100 kept lines are required.
		Assert.Contains("(Clone) (", maps[0]);
		Assert.True(maps[0].Split('\n').Length > 100);
		Assert.Equal(maps[0], maps[1]);
	}

	[Fact]
	public void MutingMusicAndSoundTogglesIconsAndIsRememberedAtTheNextStart()
	{
		GameRun run = new GameRun("MainMenu");
		// Both toggles are muted on the title before the Lich game starts, so the in-game music
		// start must also be silenced.
		string muted = run.Do("wait 1", "click Options/MuteMusic", "click Options/MuteSound", "wait 0.5", "dump Options", "click Buttons/Lich", "wait 3");
		// ActiveImage appears in the dump only for an active toggle, so none at all means both
		// show as muted.
		Assert.DoesNotContain("ActiveImage", muted);
		Assert.DoesNotContain("play InGame", muted);

		// The second run gets only the first run's saved prefs, so any mute it shows must come
		// from what was written to that file.
		GameRun next = new GameRun("MainMenu", 1, File.ReadAllText(run.PrefsFile));
		string start = next.Do("wait 1", "dump Options");
		// Not even the title music plays at start, since music is still muted from the saved
		// prefs.
		Assert.DoesNotContain("[audio]", start);
		Assert.DoesNotContain("ActiveImage", start);
		// Unmuting music starts the title track, and the check below shows the toggle plays no
		// click sound of its own.
		string unmuted = next.Do("click Options/MuteMusic", "wait 0.5", "dump Options/MuteMusic");
		Assert.Contains("[audio] play Title", unmuted);
		Assert.DoesNotContain("play Click", unmuted);
		Assert.Contains("Options/MuteMusic/ActiveImage", unmuted);
	}

	[Fact]
	public void ResetProgressRelocksEveryClassAndTheTutorial()
	{
		// All four class flags are set, so no button should show unlock text before the reset.
		GameRun run = new GameRun("MainMenu", 1, kFinished + "isBattlemageUnlocked=1\nisPsychomancerUnlcoked=1\nisIllusionistUnlocked=1\nisArchmageUnlocked=1\n");
		string before = run.Do("wait 1", "dump Buttons");
		Assert.DoesNotContain("UnlockText", before);
		string after = run.Do("click Options/ResetAll", "wait 0.5", "dump Buttons");
		// After the reset four of the five class buttons show unlock text again.
		Assert.Equal(4, Regex.Matches(after, "/UnlockText ").Count);

		// A fresh run from the saved prefs hides the daily challenge and reset option as with no
		// prefs, so the reset also cleared the tutorial flag in the file.
		string next = new GameRun("MainMenu", 1, File.ReadAllText(run.PrefsFile)).Do("wait 1", "dump");
		Assert.DoesNotContain("Buttons/DailyChallenge", next);
		Assert.DoesNotContain("Options/ResetAll", next);
	}

	[Fact]
	public void DyingInAFightShowsTheLossScreenAndContinueReturnsToTheTitle()
	{
		// The Psychomancer (6 health) cuts herself in her opening event, then raids the nearest location and only ends turns.
		GameRun run = new GameRun("MainMenu", 1, kFinished + "isPsychomancerUnlcoked=1\n");
		// After the intro the second button of the opening event is chosen; the comment above says
		// it costs her health.
		run.Do("wait 1", "click Buttons/Psychomancer", "wait 9", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1");
		// CurrentMap reads the map through reflection, as the Game component keeps it in a private
		// field.
		WorldMap map = CurrentMap();
		Vector2 player = GlobalPlayer.PlayerMapCharacter.GraphPosition;
		// Tile index i becomes (i % width, i / width); with width 40, i = 85 gives (5, 2). Evented
		// tiles are sorted by Manhattan distance from the player and the first is taken; OrderBy
		// is stable, so a tie keeps the lower index. First throws if no tile is evented.
		Vector2 nearest = Enumerable.Range(0, map.GetWidth() * map.GetHeight()).Select(i => new Vector2(i % map.GetWidth(), i / map.GetWidth()))
			.Where(t => map.IsEvented((int)t.x, (int)t.y)).OrderBy(t => Mathf.Abs(t.x - player.x) + Mathf.Abs(t.y - player.y)).First();
		// Click needs the tile's world position, which GetArtGridPosition gives; the first event
		// button then starts the fight.
		string fight = run.Do(Click(Grid.GetArtGridPosition((int)nearest.x, (int)nearest.y)), "wait 8", "click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 3", "dump CombatVisuals(Clone)/Psychomancer");
		// 4 of 6 health left after the opening event.
		Assert.Contains("text=\"4/6\"", fight);

		// Six rounds of ending the turn and waiting two seconds are flattened into one command
		// array, with the dump appended last.
		string end = run.Do(Enumerable.Repeat(new[] { "click EndTurnButton(Clone)", "wait 2" }, 6).SelectMany(c => c).Append("dump GameEndScreen(Clone)").ToArray());
		Assert.Contains("GameEndScreen(Clone)/Title (0.00, 80.00, -81.00) text=\"You died...\"", end);
		Assert.Matches("GameEndScreen\\(Clone\\)/Score/Total .* text=\"\\d+\"", end);
		Assert.Contains("GameEndScreen(Clone)/Graph(Clone)/GraphLine(Clone)", end);

		// A second click during the one-second fade changes nothing: the screen is black when the title loads.
		string fade = run.Do("click GameEndScreen(Clone)/Continue", "wait 0.5", "click GameEndScreen(Clone)/Continue", "wait 0.4", "dump UICamera/Black");
		// Only one click sound across both clicks, so the second click during the fade was
		// ignored.
		Assert.Single(Regex.Matches(fade, "play Click"));
		// 0.9 seconds after the first click the overlay alpha is 0.90 to 0.99, nearly black with
		// the one-second fade almost over.
		Assert.Matches(@"UICamera/Black .* color=\(0\.00, 0\.00, 0\.00, 0\.9\d\)", fade);
		// Two seconds later the title is back: its music plays and the Lich button stands at its
		// original y of 780.
		string title = run.Do("wait 2", "dump Buttons/Lich");
		Assert.Contains("[audio] play Title", title);
		Assert.Contains("Buttons/Lich (0.00, 780.00, -100.00)", title);
	}

	[Fact]
	public void TakingTheCapitalShowsTheWinScreenAndUnlocksTheIllusionist()
	{
		// Stand-in for the long campaign a win needs: an army of five Ogres joins (as ally rewards give them)
		// and the Lich is put next to the capital. The capital's event, its fight and the win are played.
		GameRun run = new GameRun("Game", 1, kFinished);
		// Starts in the Game scene directly, skipping the title, then picks the opening event's
		// second button.
		run.Do("wait 8", "click EventVisuals(Clone)/EventButton(Clone)[1]", "wait 1");
		// Each reward is granted at once; the empty delegate is the completion callback the reward
		// needs.
		for (int i = 0; i < 5; i++) EventRewardFactory.CreateEventAllyReward(CombatFactory.CombatCharacterType.Ogre, true).Reward(delegate { });
		WorldMap map = CurrentMap();
		Vector3 capital = map.GetCapitalCityLocation();
		// Inverts the map's diamond layout, where world x = 26 × (tx − ty) and world y = 13 × (tx
		// + ty). Tile (5, 3) sits at (52, 104): 52 / 26 = 2 and 104 / 13 = 8, so x = (2 + 8) / 2 =
		// 5 and y = (8 − 2) / 2 = 3. Rounding absorbs small offsets.
		int x = (int)Math.Round((capital.x / 26 + capital.y / 13) / 2), y = (int)Math.Round((capital.y / 13 - capital.x / 26) / 2);
		// The first neighbour in the listed order that is land and holds no location is taken;
		// First throws if all four are water or evented.
		Vector2 beside = new[] { new Vector2(x, y - 1), new Vector2(x + 1, y), new Vector2(x - 1, y), new Vector2(x, y + 1) }
			.First(t => map.IsLand((int)t.x, (int)t.y) && !map.IsEvented((int)t.x, (int)t.y));
		GlobalPlayer.PlayerMapCharacter.Teleport(beside);
		// The capital is clicked at its world position, its event's first button starts the fight,
		// and the dump checks that a HolyKnight is in it.
		string capitalEvent = run.Do("wait 1", Click(capital), "wait 3", "dump EventVisuals(Clone)/Title", "click EventVisuals(Clone)/EventButton(Clone)[0]", "wait 2", "dump CombatVisuals(Clone)/HolyKnight");
		Assert.Contains("text=\"Capital City\"", capitalEvent);
		Assert.Contains("CombatVisuals(Clone)/HolyKnight (", capitalEvent);

		// Up to twenty end-turn rounds give the Ogre army time to win before the end screen is
		// dumped.
		string end = run.Do(Enumerable.Repeat(new[] { "click EndTurnButton(Clone)", "wait 2" }, 20).SelectMany(c => c).Append("dump GameEndScreen(Clone)").ToArray());
		Assert.Contains("GameEndScreen(Clone)/Title (0.00, 80.00, -81.00) text=\"You win!\"", end);
		Assert.Contains("GameEndScreen(Clone)/Score/EnemiesKilled (-40.00, -8.00, -81.00) text=\"4 x 10\"", end);
		Assert.Contains("GameEndScreen(Clone)/Graph(Clone)/GraphLine(Clone)", end);
		// The win writes the Illusionist flag to the prefs file at once, before the title is
		// reached.
		Assert.Contains("isIllusionistUnlocked=1", File.ReadAllText(run.PrefsFile));

		string title = run.Do("click GameEndScreen(Clone)/Continue", "wait 2", "dump Buttons/Illusionist");
		// 510 is the Lich's 780 less three 90-unit steps, the spacing between the Lich at 780 and
		// Battlemage at 690, and the button has no unlock text.
		Assert.Contains("Buttons/Illusionist (0.00, 510.00, -100.00)", title);
		Assert.DoesNotContain("Illusionist/UnlockText", title);
	}

	[Fact]
	public void NotorietyLevelsUnlockClassesAndStartingAGameEndsTheTutorial()
	{
		GameRun run = new GameRun("MainMenu");
		// Starting any game, here with no prefs, writes the tutorial flag but unlocks no class.
		run.Do("wait 1", "click Buttons/Lich", "wait 3");
		Assert.Contains("isTutorialFinished=1", File.ReadAllText(run.PrefsFile));
		Assert.DoesNotContain("isBattlemageUnlocked=1", File.ReadAllText(run.PrefsFile));

		// Notoriety as event rewards give it; one level is gained per increase past the level's threshold.
		foreach (int gain in new[] { 131, 300, 330 }) EventRewardFactory.CreateEventNotorietyReward(gain).Reward(delegate { });
		// The gains add up to 131, 431 and 761 notoriety, which the displayed level must read as
		// Extreme.
		Assert.Contains("text=\"Extreme\"", run.Do("wait 0.5", "dump SorcererGameModule(Clone)/NotorietyLevel"));

		string title = new GameRun("MainMenu", 1, File.ReadAllText(run.PrefsFile)).Do("wait 1", "dump Buttons");
		// The new run from the saved prefs shows exactly one button with unlock text, the
		// Illusionist.
		Assert.Equal(new[] { "Illusionist" }, Regex.Matches(title, @"Buttons/(\w+)/UnlockText").Select(m => m.Groups[1].Value).ToArray());
		// The daily challenge appears because starting the game finished the tutorial.
		Assert.Contains("Buttons/DailyChallenge", title);
	}

	[Fact]
	public void TitleMusicShuffledGameMusicAndEffectsPlay()
	{
		// Two runs with different seeds both start a Lich game so their music choices can be
		// compared.
		string[] runs = new[] { 1, 2 }.Select(seed => new GameRun("MainMenu", seed, kFinished).Do("wait 1", "click Buttons/Lich", "wait 3")).ToArray();
		// Each sound is checked by prefix; the click must play on Source0.
		foreach (string sound in new[] { "play Title on Source", "play Click on Source0", "play Step on Source" })
			Assert.Contains("[audio] " + sound, runs[0]);
		// The first InGame track number each run plays; an empty group value means none played.
		string[] songs = runs.Select(o => Regex.Match(o, @"\[audio\] play (InGame\d)").Groups[1].Value).ToArray();
		Assert.NotEqual("", songs[0]);
		// Seeds 1 and 2 give different in-game tracks.
		Assert.NotEqual(songs[0], songs[1]);
	}

	static WorldMap CurrentMap()
	{
		// GameObject.Find returns null when no object is named Game, and the call on it then
		// throws.
		Game game = GameObject.Find("Game").GetComponent<Game>();
		return (WorldMap)typeof(Game).GetField("_worldMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
	}

	static string Click(Vector3 world)
	{
		// Math.Round rounds halves to even, so 52.5 gives 52 and 53.5 gives 54; (52.4, 103.6)
		// becomes "click 52 104".
		return "click " + (int)Math.Round(world.x) + " " + (int)Math.Round(world.y);
	}
}
