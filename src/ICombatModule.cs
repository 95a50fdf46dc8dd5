/// <summary>
/// Turn-based combat runner polled through Update, exposing turn count, finished and running flags,
/// and cleanup.
/// </summary>
public interface ICombatModule {
    int TurnsRun { get; }
	
	void RunTurn();
	void FinishThisTurn();
	
	ICombatVisuals Visuals { get; }
	
	bool IsFinished { get; }
	bool IsRunningTurn {get;}
	
	void CleanupCombat();
	
	void Update();
}
