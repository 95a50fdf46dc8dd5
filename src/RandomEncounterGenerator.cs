/*
 * Builds random enemy groups for the world map from designer data: per-difficulty budget ranges
 * and army caps, and per-enemy costs, affiliations and per-encounter limits.
 * GetRandomEncounterFormation draws a budget, keeps the affordable enemies of the requested
 * affiliation, and buys weighted random picks until the budget or the army cap runs out. It
 * retries passes while more than a third of the budget stays unspent. The public methods wrap the
 * resulting formation in a map character, a map character with reinforcements, or a chasing enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomEncounterGenerator {

    /// <summary>
    /// Serializable so the arrays can be filled in on the RandomEncounterGeneratorData prefab.
    /// </summary>
    [System.Serializable]
    public class EncounterDifficultyDetails
    {
        public CombatEncounterData.EncounterDifficulty _encounterDifficulty;
        public int _maxEncounterCost;
        public int _minEncounterCost;
        /// <summary>
        /// Caps an encounter at 6 characters unless the data sets another value.
        /// </summary>
        public int _maxArmySize = 6;
    }

    [System.Serializable]
    public class EnemyDetails
    {
        public CombatFactory.CombatCharacterType _character;
        public int _cost;
        public List<EnemyAffiliation> _groupAffiliation;
        /// <summary>
        /// At most 3 of this enemy per encounter unless the data overrides it.
        /// </summary>
        public int _maxPerEncounter = 3;
    }

    /// <summary>
    /// A working copy of EnemyDetails with a pick weight and a use counter.
    /// GetPurchaseDetailsForCost builds fresh copies for each formation, so the counters start at
    /// zero each time.
    /// </summary>
    private class EnemyPurchaseDetails
    {
        public CombatFactory.CombatCharacterType _character;
        public int _cost;
        public int _weight;
        public int _maxPerEncounter;
        public int _numUsedThisEncounter;
        public List<EnemyAffiliation> _groupAffiliation;
    }

    // -------------------------------------------------------------------------------------
    // Member Vars
    // -------------------------------------------------------------------------------------
    private EncounterDifficultyDetails[] _encounterDifficultyDetails;
    private EnemyDetails[] _enemyDetails;
    private SoulEater _soulEater;

    // -------------------------------------------------------------------------------------
    // Member Functions
    // -------------------------------------------------------------------------------------
    public RandomEncounterGenerator(EncounterDifficultyDetails[] encounterDifficultyDetails, EnemyDetails[] enemyDetails, SoulEater soulEater)
    {
        _encounterDifficultyDetails = encounterDifficultyDetails;
        _enemyDetails = enemyDetails;
        _soulEater = soulEater;
    }

    // -------------------------------------------------------------------------------------
    public MapCharacter CreateRandomEncounter(CombatEncounterData.EncounterDifficulty difficulty, EnemyAffiliation enemyType)
    {
        var formation = GetRandomEncounterFormation(difficulty, enemyType);
        GameObject obj;
        // Every map character is created with the Militia type name, whatever enemies the
        // formation holds.
        var character = CharacterFactory.CreateMapCharacter(CombatFactory.CombatCharacterType.Militia.ToString(), formation, out obj);
        SoulAwarder soulAwarder = new SoulAwarder(formation.Characters.Count, formation, _soulEater);   // Declared, but never used intentionally.
        return character;
    }

    // -------------------------------------------------------------------------------------
    public MapCharacter CreateRandomEncounterWithReinforcement(CombatEncounterData.EncounterDifficulty difficulty, EnemyAffiliation enemyType)
    {
        var formation = GetRandomEncounterFormation(difficulty, enemyType);
        // Draws a second, independent formation with the same difficulty and affiliation, whose
        // characters are then added as reinforcements.
        var reinfFormation = GetRandomEncounterFormation(difficulty, enemyType);

        foreach (var character in reinfFormation.Characters) {
            formation.AddReinforcementCharacter(character);
        }

        GameObject obj;
        var character2 = CharacterFactory.CreateMapCharacter(CombatFactory.CombatCharacterType.Militia.ToString(), formation, out obj);
        SoulAwarder soulAwarder = new SoulAwarder(formation.Characters.Count, formation, _soulEater);   // Declared, but never used intentionally.

        MessageFactory.CreateReinforcementMessage();
        return character2;
    }

    // -------------------------------------------------------------------------------------
    private CombatFormation GetRandomEncounterFormation(CombatEncounterData.EncounterDifficulty difficulty, EnemyAffiliation enemyType)
    {
        int totalCost = GetEncounterCost(difficulty);
        int maxArmySize = GetMaxArmySize(difficulty);

        // Get the list of enemies we could purchase with the total cost
        List<EnemyPurchaseDetails> purchaseDetails = GetPurchaseDetailsForCost(totalCost);
        // The affiliation filter runs after the affordability filter. If nothing matches, the list
        // is empty, the loops below never run, and an empty formation is returned.
        purchaseDetails.RemoveAll(detail => !detail._groupAffiliation.Contains(enemyType));

        // Loop until the remaining cost is at most 33% of the total cost
        List<EnemyPurchaseDetails> randomEncounter = new List<EnemyPurchaseDetails>();
        int cost = totalCost;
        // Retries until at least 67% of the budget is spent, while a pass can still buy. Example:
        // total 30 needs remaining cost 9 or less.
        while (cost > (0.33f * totalCost) && purchaseDetails.Count > 0 && randomEncounter.Count < maxArmySize) {
            // Each retry pass resets the budget but keeps the earlier picks, and it keeps the list
            // as earlier passes pruned it.
            cost = totalCost;
            while (cost > 0 && purchaseDetails.Count > 0 && randomEncounter.Count < maxArmySize) {
                // Returns null once nothing left fits the remaining cost. That null is still
                // added, and the emptied list ends both loops.
                EnemyPurchaseDetails purchase = GetRandomPurchaseDetails(ref cost, purchaseDetails);
                randomEncounter.Add(purchase);
            }
        }

		// Create a combat formation with the returned list
		CombatFormation formation = new CombatFormation();
        // A null entry means a pass ran out of affordable enemies. The recursive call below starts
        // over with a freshly drawn budget and enemy list.
        foreach (EnemyPurchaseDetails character in randomEncounter) {
            if (character == null) {
                // We probably spawned this encounter somewhere it shouldn't be.
                return GetRandomEncounterFormation(difficulty, enemyType);
            }

            // Each character is created from the enum value's name.
            formation.AddCharacter(CombatFactory.CreateCombatCharacter(character._character.ToString()));
        }

        return formation;
    }

    // -------------------------------------------------------------------------------------
    private int GetEncounterCost(CombatEncounterData.EncounterDifficulty difficulty)
    {
        // If no entry matches the difficulty, the lookup returns null and the next line throws on
        // the field access.
        EncounterDifficultyDetails details = GetEncounterDifficultyDetails(difficulty);
        // The budget is inclusive of both ends, e.g. min 20 and max 30 allow any of 11 values.
        return Random.Range(details._minEncounterCost, details._maxEncounterCost + 1); // Random.Range is exclusive for ints
    }

    int GetMaxArmySize(CombatEncounterData.EncounterDifficulty difficulty) {
        EncounterDifficultyDetails details = GetEncounterDifficultyDetails(difficulty);
        return details._maxArmySize; 
    }

    // -------------------------------------------------------------------------------------
    private EncounterDifficultyDetails GetEncounterDifficultyDetails(CombatEncounterData.EncounterDifficulty difficulty)
    {
        foreach (EncounterDifficultyDetails details in _encounterDifficultyDetails) {
            if (details._encounterDifficulty == difficulty) {
                return details;
            }
        }
        // Null when the data has no entry for the difficulty; both callers use the result without
        // a null check.
        return null;
    }

    // -------------------------------------------------------------------------------------
    private List<EnemyPurchaseDetails> GetPurchaseDetailsForCost(int cost) 
    {
        List<EnemyPurchaseDetails> purchaseDetails = new List<EnemyPurchaseDetails>(); 
        // Half the budget, rounded. A budget of 25 gives 12.5, which Mathf.Round turns into the
        // even 12.
        int preferredCost = (int)Mathf.Round(cost / 2f);

        foreach (EnemyDetails details in _enemyDetails) {
            // Cannot afford
            if (details._cost > cost) {
                // Enemies costing more than the whole budget are never offered.
                continue;
            }

            // Setup the details for this character
            EnemyPurchaseDetails newDetails = new EnemyPurchaseDetails();
            newDetails._character = details._character;
            newDetails._cost = details._cost;
            newDetails._maxPerEncounter = details._maxPerEncounter;
            newDetails._groupAffiliation = details._groupAffiliation;

            // Calculate weight
            newDetails._weight = Mathf.Max(25 - Mathf.Abs(newDetails._cost - preferredCost) * 3, 1);     // This ends up being a number from 1 to 25

            // The weight set above peaks at 25 for the preferred cost and drops 3 per unit away
            // from it, with a floor of 1. With preferred 12, cost 10 gives 25 - 6 = 19 and cost 3
            // gives max(-2, 1) = 1.
            purchaseDetails.Add(newDetails);
        }

        return purchaseDetails;
    }

    // -------------------------------------------------------------------------------------
    private EnemyPurchaseDetails GetRandomPurchaseDetails(ref int cost, List<EnemyPurchaseDetails> purchaseDetails)
    {
        // Copied to a local because a ref parameter cannot be captured by a lambda.
        int tempCost = cost;
        // The pruning is permanent on the shared list, so enemies too costly for the current
        // remaining cost are also gone for later picks and later passes.
        purchaseDetails.RemoveAll(details => details._cost > tempCost);
        // Enemies at their per-encounter limit drop out. The counter lives on the shared entry, so
        // it carries across retry passes.
        purchaseDetails.RemoveAll(details => details._maxPerEncounter <= details._numUsedThisEncounter);

        if (purchaseDetails.Count == 0)
        {
            return null;
        }

        // Get all the weighted values
        List<int> weightedDecisions = new List<int>();
        foreach (EnemyPurchaseDetails details in purchaseDetails) {
            weightedDecisions.Add(details._weight);
        }

        // Make random decision
        int decisionIndex = DecisionMaker.MakeWeightedDecision(weightedDecisions);

        // Pick that character
        EnemyPurchaseDetails purchasedEnemy = purchaseDetails[decisionIndex];
        // Deducts the cost through the ref parameter, so the caller's loop sees the remaining
        // budget. The chosen index lines up with weightedDecisions because both lists share one
        // order.
        cost -= purchasedEnemy._cost;
        purchasedEnemy._numUsedThisEncounter++;

        return purchasedEnemy;
    }

    // -------------------------------------------------------------------------------------
    public ChasingEnemyCharacter CreateRandomChasingEnemy(CombatEncounterData.EncounterDifficulty difficulty, EnemyAffiliation enemyType)
    {
        CombatFormation formation = GetRandomEncounterFormation(difficulty, enemyType);

        // Takes one member's name as the chasing enemy's identity, which expects a non-empty
        // formation.
        int characterIndex = Random.Range(0, formation.Characters.Count);
        CombatCharacter randomChar = formation.Characters[characterIndex];
        SoulAwarder soulAwarder = new SoulAwarder(formation.Characters.Count, formation, _soulEater);   // Declared, but never used intentionally.
        return CharacterFactory.CreateChasingEnemy(randomChar.Name, formation);
    }
}
