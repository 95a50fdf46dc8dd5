/*
 * Counts enemies killed, notoriety and gold gained, spells learned and artifacts picked by
 * subscribing to events on the objects passed to the constructor. A weighted score is worked out
 * from these counters whenever it is read. Events fired before construction are not counted. At
 * the end of each player turn the current score is added to a per-turn history.
 */
using System.Collections.Generic;

public class ScoreSystem
{
    public const int kPointsPerEnemy = 10;
    public const int kPointsPerNotoriety = 1;
    public const int kPointsPerGold = 1;
    public const int kPointsPerSpell = 20;
    public const int kPointsPerArtifact = 30;

    public int EnemiesKilled
    {
        get;
        private set;
    }

	public int NotorietyGained
	{
		get;
		private set;
	}

	public int GoldGained
	{
		get;
		private set;
	}

	public int SpellsLearned
	{
		get;
		private set;
	}

	public int ArtifactsGained
	{
		get;
		private set;
	}

    public int Score
    {
        get
        {
            // Example: 3 kills, 5 notoriety, 40 gold, 1 spell and no artifacts give 30 + 5 + 40 +
            // 20 = 95.
            return EnemiesKilled * kPointsPerEnemy
            + NotorietyGained * kPointsPerNotoriety
            + GoldGained * kPointsPerGold
            + SpellsLearned * kPointsPerSpell
            + ArtifactsGained * kPointsPerArtifact;
        }
    }

    List<int> _scorePerTurn = new List<int>();
    /// <summary>
    /// Returns the same list the class appends to, so callers see later turns and can alter it.
    /// </summary>
    public List<int> ScorePerTurn
    {
        get
        {
            return _scorePerTurn;
        }
    }

	public ScoreSystem(NotorietyManager notorietyManager, InfluenceManager influenceManager, SpellList spellList, SorcererLevelUpSystem levelUpSystem, PlayerCharacter pc)
	{
        EnemiesKilled = 0;
        NotorietyGained = 0;
        GoldGained = 0;
        SpellsLearned = 0;
        ArtifactsGained = 0;

		WatchForEnemyKilledEvent();
		WatchForNotorietyIncreased(notorietyManager);
		WatchForGoldIncreased(influenceManager);
		WatchForSpellsLearned(spellList);
		WatchForArtifactsGained(levelUpSystem);
        pc.TurnEndEvent += EndTurn;
        FactoryRegistrationManager.RegisterScoreSystem(this);
	}

    void WatchForEnemyKilledEvent()
    {
        // Subscribes to each combat as it is created, and counts only deaths in the defending
        // formation.
        CombatFactory.CombatCreatedEvent += (MapCharacter attackers, MapCharacter defenders) =>
        {
            defenders.Formation.ParticipantKilledEvent += EnemyKilled;
        };
    }

    void EnemyKilled(CombatCharacter enemy)
    {
        EnemiesKilled++;
    }

	void WatchForNotorietyIncreased(NotorietyManager nm)
	{
		nm.NotorietyValueIncreasedEvent += (int delta) =>
		{
			// Adds the delta exactly as reported, with no bounds check.
			NotorietyGained += delta;
		};
	}

	void WatchForGoldIncreased(InfluenceManager im)
	{
		im.GoldGainedEvent += (int delta) =>
		{
			GoldGained += delta;
		};
	}

	void WatchForSpellsLearned(SpellList sl)
	{
		sl.SpellGainedEvent += () =>
		{
			SpellsLearned++;
		};
	}

	void WatchForArtifactsGained(SorcererLevelUpSystem slus)
	{
		slus.ArtifactPickedEvent += (IArtifact artifact) =>
		{
            ArtifactsGained++;
		};
	}

    void EndTurn()
    {
        // One entry per turn end, each a running total rather than that turn's gain.
        _scorePerTurn.Add(Score);
    }
}
