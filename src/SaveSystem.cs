/*
 * Holds all saved progress and settings as static reads and writes of PlayerPrefs flags. Every
 * read goes through IsKeyUnlocked and every write through UnlockKey or LockKey. The two audio keys
 * are inverted: a set flag means that audio is off. The tutorial and character flags are reset
 * together by ResetAllLocks, which leaves the audio flags as they are.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Every flag is a PlayerPrefs int where 1 means set and a missing key or 0 means unset. A fresh
/// install therefore starts in the tutorial, with music and sound on and only Lich available.
/// </summary>
public class SaveSystem
{
    const string kTutorialFinishedKey = "isTutorialFinished";
    const string kBattlemageKey = "isBattlemageUnlocked";
    /// <summary>
    /// The stored key text is used exactly as written, so changing it would lose unlocks already
    /// saved under the old text.
    /// </summary>
    const string kPsychomancerKey = "isPsychomancerUnlcoked";
    const string kIllusionistKey = "isIllusionistUnlocked";
    const string kArchmageKey = "isArchmageUnlocked";
    /// <summary>
    /// Set means the music is ignored, so a missing key leaves music playing.
    /// </summary>
    const string kMusicIgnoredKey = "ignoreMusic";
    const string kSoundIgnoredKey = "ignoreSound";

    public static bool IsInTutorial()
    {
        return !IsKeyUnlocked(kTutorialFinishedKey);
    }

    private static bool IsKeyUnlocked(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetTutorialFinished()
    {
        UnlockKey(kTutorialFinishedKey);
    }

    static void UnlockKey(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }

    public static bool DoesMusicPlay()
    {
        // A missing key reads as 0, so music plays by default.
        return !IsKeyUnlocked(kMusicIgnoredKey);
    }

    public static void AllowMusic()
    {
        LockKey(kMusicIgnoredKey);
    }

    public static void DisableMusic()
    {
        UnlockKey(kMusicIgnoredKey);
    }

    public static bool DoesSoundPlay()
    {
        return !IsKeyUnlocked(kSoundIgnoredKey);
    }

    public static void AllowSound()
    {
        LockKey(kSoundIgnoredKey);
    }

    public static void DisableSound()
    {
        UnlockKey(kSoundIgnoredKey);
    }

    public static bool IsCharacterUnlocked(Game.CharacterType characterType)
    {
        // Lich needs no key and is always available.
        if(characterType == Game.CharacterType.Lich)
        {
            return true;
        }

        return IsKeyUnlocked(GetCharacterKey(characterType));
    }

    static string GetCharacterKey(Game.CharacterType characterType)
    {
        switch(characterType)
        {
            case Game.CharacterType.Battlemage:
                return kBattlemageKey;
            case Game.CharacterType.Psychomancer:
                return kPsychomancerKey;
            case Game.CharacterType.Illusionist:
                return kIllusionistKey;
            case Game.CharacterType.Archmage:
                return kArchmageKey;
        }

        // Types with no case here, Lich among them, get an empty key.
        return string.Empty;
    }

    public static void UnlockCharacter(Game.CharacterType characterType)
    {
        // Lich has no key, so nothing is written.
        if(characterType == Game.CharacterType.Lich)
        {
            return;
        }

        UnlockKey(GetCharacterKey(characterType));
    }

    public static void UnlockAll()
    {
        UnlockKey(kTutorialFinishedKey);

        // Unlike UnlockCharacter, this loop does not skip Lich, so every enum value goes through
        // GetCharacterKey.
        foreach(Game.CharacterType characterType in Enum.GetValues(typeof(Game.CharacterType)).Cast<Game.CharacterType>())
        {
            UnlockKey(GetCharacterKey(characterType));
        }
    }

    public static void ResetAllLocks()
    {
        // Audio preferences are left untouched by a reset.
        LockKey(kTutorialFinishedKey);

        foreach(Game.CharacterType characterType in Enum.GetValues(typeof(Game.CharacterType)).Cast<Game.CharacterType>())
        {
            LockKey(GetCharacterKey(characterType));
        }
    }

    static void LockKey(string key)
    {
        PlayerPrefs.SetInt(key, 0);
    }
}
