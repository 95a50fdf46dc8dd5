using System.IO;
using UnityEngine;
using Xunit;
using Character = Game.CharacterType;

public class SaveSystemTests : GameTest
{
	static readonly Character[] kClasses = { Character.Lich, Character.Battlemage, Character.Psychomancer, Character.Illusionist, Character.Archmage };

	static void AssertUnlocked(params Character[] unlocked)
	{
		foreach (Character type in kClasses)
		{
			Assert.True(SaveSystem.IsCharacterUnlocked(type) == (type == Character.Lich || System.Array.IndexOf(unlocked, type) >= 0), type.ToString());
		}
	}

	/// <summary>The next start of the game reads the prefs file again.</summary>
	void Restart()
	{
		PlayerPrefs.FilePath = PrefsFile;
	}

	[Fact]
	public void FreshInstall_IsInTheTutorial_WithMusicAndSoundOn_AndOnlyTheLich()
	{
		Assert.True(SaveSystem.IsInTutorial());
		Assert.True(SaveSystem.DoesMusicPlay());
		Assert.True(SaveSystem.DoesSoundPlay());
		AssertUnlocked();
	}

	[Theory]
	[InlineData("isBattlemageUnlocked", Character.Battlemage)]
	[InlineData("isPsychomancerUnlcoked", Character.Psychomancer)]
	[InlineData("isIllusionistUnlocked", Character.Illusionist)]
	[InlineData("isArchmageUnlocked", Character.Archmage)]
	public void ClassUnlock_IsSavedUnderItsKey(string key, Character type)
	{
		SaveSystem.UnlockCharacter(type);
		Assert.Contains(key + "=1", File.ReadAllLines(PrefsFile));

		// Prefs saved by an earlier start under that key are honoured.
		File.WriteAllText(PrefsFile, key + "=1\n");
		Restart();
		AssertUnlocked(type);
	}

	[Fact]
	public void TutorialAndAudioChoices_AreSavedUnderTheirKeys_AndReadBackAtTheNextStart()
	{
		SaveSystem.SetTutorialFinished();
		SaveSystem.DisableMusic();
		SaveSystem.DisableSound();
		SaveSystem.AllowSound();
		string[] lines = File.ReadAllLines(PrefsFile);
		Assert.Contains("isTutorialFinished=1", lines);
		Assert.Contains("ignoreMusic=1", lines);
		Assert.Contains("ignoreSound=0", lines);

		Restart();
		Assert.False(SaveSystem.IsInTutorial());
		Assert.False(SaveSystem.DoesMusicPlay());
		Assert.True(SaveSystem.DoesSoundPlay());
	}

	[Fact]
	public void ResetAllLocks_RelocksEveryClassAndTheTutorial_ButKeepsTheAudioChoices()
	{
		SaveSystem.UnlockAll();
		SaveSystem.DisableMusic();
		Assert.False(SaveSystem.IsInTutorial());
		AssertUnlocked(kClasses);

		SaveSystem.ResetAllLocks();
		Restart();
		Assert.True(SaveSystem.IsInTutorial());
		AssertUnlocked();
		Assert.False(SaveSystem.DoesMusicPlay());
	}

	[Fact]
	public void Unlocker_StartingAGameEndsTheTutorial_WinningUnlocksTheIllusionist()
	{
		SaveSystemUnlocker unlocker = new SaveSystemUnlocker(new NotorietyManager(new NotorietyVisuals(null), null));
		unlocker.GameBegan();
		Assert.False(SaveSystem.IsInTutorial());
		AssertUnlocked();
		unlocker.GameWon();
		AssertUnlocked(Character.Illusionist);
	}
}
