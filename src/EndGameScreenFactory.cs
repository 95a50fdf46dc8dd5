using UnityEngine;

public class EndGameScreenFactory 
{
    public static ScoreSystem _scoreSystem;
    public static SorcererGameModule _gameModule;
    
    /// <summary>
    /// Shows the end screen using the static _scoreSystem and the win flag. On a win,
    /// _gameModule.WinGame runs after the screen is created, so both statics must be set first.
    /// </summary>
    public static void CreateWinEndGameScreen ()
    {
        CreateEndGameScreen (true);
        _gameModule.WinGame ();
    }

    static void CreateEndGameScreen (bool didWin)
    {
        MusicManager.Instance.FadeOutInGameMusic ();
        GameObject endGameScreen = GameObject.Instantiate (Resources.Load ("UI/GameEndScreen")) as GameObject;
        GameEndScreen endGameScreenComponent = endGameScreen.GetComponent <GameEndScreen> ();
        endGameScreenComponent.Init (_scoreSystem, didWin);
    }
    
    public static void CreateLoseEndGameScreen ()
    {
        CreateEndGameScreen (false);
    }
}
