/*
 * Fills score-screen text fields from a ScoreSystem, showing each counted item beside its point
 * multiplier, plus the total score.
 */
using UnityEngine;

public class ScoreVisualization : MonoBehaviour {
	
	public TextMesh _artifactsNumber;
	public TextMesh _spellsNumber;
	public TextMesh _goldNumber;
	public TextMesh _notorietyNumber;
	public TextMesh _enemiesKilledNumber;
	public TextMesh _score;
	
	public void Init(ScoreSystem scoreSystem)
	{
		SetupNumber(_artifactsNumber, scoreSystem.ArtifactsGained, 30);
		SetupNumber(_spellsNumber, scoreSystem.SpellsLearned, 20);
		SetupNumber(_goldNumber, scoreSystem.GoldGained, 1);
		SetupNumber(_notorietyNumber, scoreSystem.NotorietyGained,1);
		SetupNumber(_enemiesKilledNumber, scoreSystem.EnemiesKilled,10);
		
		_score.text = scoreSystem.Score.ToString();
	}
	
	private void SetupNumber(TextMesh mesh, int value, int multiplier)
	{
		mesh.text = value.ToString();
		
		// A multiplier of 1 shows the bare count; otherwise the factor is appended, so 3 artifacts
		// reads "3 x 30".
		if( multiplier > 1)
			mesh.text = mesh.text + " x " + multiplier;
	}
}
