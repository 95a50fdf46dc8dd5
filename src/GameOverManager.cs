/// <summary>
/// Shows the losing end-game screen when the watched character dies.
/// </summary>
public class GameOverManager
{
    public GameOverManager(CombatCharacter toWatch)
    {
        toWatch.DiedEvent += Died;
    }

    private void Died() {
        EndGameScreenFactory.CreateLoseEndGameScreen();
    }
}
