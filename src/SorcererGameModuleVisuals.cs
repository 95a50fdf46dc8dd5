/*
 * Draws the sorcerer HUD: health, notoriety and gold bars, plus the psychometer bar when the
 * Psychomancer sets one up. The bars refresh every frame from the managers passed to Init and
 * SetupPsychometer. Notoriety events spawn a floating message and pulse the notoriety bar.
 * CreateNotorietyMessage starts a grow tween, and once it ends Update tweens the bar back to its
 * stored scale. Init must run before Update, which reads the sorcerer and both managers.
 */
using UnityEngine;

public class SorcererGameModuleVisuals : MonoBehaviour, ISorcererGameModuleVisuals
{
    public PercentBar _healthBar;
    public PercentBar _notorietyBar;
    public TextMesh _notorietyIncreaseDelta;
    public TextMesh _notorietyLevelText;
    public PercentBar _goldBar;
    public TextMesh _goldIncreaseDelta;
    public Transform _notorietyMessageStartPoint;
    public PercentBar _psychometerBar;
    public PercentBar _arcaneBar;

    private CombatCharacter _combatSorcerer;
    private NotorietyManager _notorietyManager;
    private InfluenceManager _influenceManager;
    private Vector3 _standarNotorietyScale;
    private PsychometerManager _psychometerManager;
    private Vector3Tweener _scaleTweener = new Vector3Tweener();

    public void Init(CombatCharacter sorcerer, NotorietyManager notorietyManager, InfluenceManager influenceManager)
    {
        // The optional bars start hidden; only SetupPsychometer shows the psychometer bar.
        _psychometerBar.gameObject.SetActive(false);
        _arcaneBar.gameObject.SetActive(false);

        _combatSorcerer = sorcerer;

        _healthBar.Init(Color.red, new Color(.1f, .1f, .1f, 1f));
        _healthBar.SetPercent(1);
        _healthBar.SetValues(_combatSorcerer.HP, _combatSorcerer.MaxHP);

        _notorietyBar.Init(new Color(.6f, .18f, .6f, 1), new Color(.1f, .1f, .1f, 1f));
        // Placeholder fill and values; Update overwrites the values on the first frame.
        _notorietyBar.SetPercent(.7f);
        _notorietyBar.SetValues(700, 1000);
        // The rest scale, captured before any pulse, that the bar returns to.
        _standarNotorietyScale = _notorietyBar.transform.localScale;

        _notorietyManager = notorietyManager;
        _notorietyManager.EnemySpawnEvent += RaidPartyFormed;
        _notorietyManager.NotorietyIncreasedEvent += NotorietyIncreased;

        _goldBar.Init(new Color(1, .84f, 0, 1), new Color(.1f, .1f, .1f, 1f));
        _goldBar.SetPercent(.7f);
        _goldBar.SetValues(700, 1000);
        
        _influenceManager = influenceManager;

    }

    private void RaidPartyFormed()
    {
        CreateNotorietyMessage("Raid Party Formed");
    }

    private void NotorietyIncreased() {
        CreateNotorietyMessage("Notoriety Increased");
    }

    public ArcaneVisuals CreateArcaneVisuals()
    {
        return new ArcaneVisualImpl(_arcaneBar);
    }

    public void SetupPsychometer(PsychometerManager psychometerManager)
    {
        _psychometerManager = psychometerManager;

        _psychometerBar.gameObject.SetActive(true);

        _psychometerBar.Init(new Color(0.95686275f, 0.6431373f, 0.3764706f), new Color(.1f, .1f, .1f, 1f));
        _psychometerBar.SetPercent(0);
        _psychometerBar.SetValues(0, PsychometerManager.kMaxPsychoValue);

        // Each psycho gain spawns a number popup at the psychometer bar.
        _psychometerManager.PsychoGainedEvent += delegate (int amount) {
            DooberManager.Instance.CreateNumberDoober(amount, Vector3.zero, _psychometerBar.transform.position, false);
        };
    }

    public void Update()
    {
        _healthBar.SetValues(_combatSorcerer.HP, _combatSorcerer.MaxHP);
        _healthBar.SetPercent((float)_combatSorcerer.HP / (float)_combatSorcerer.MaxHP);

        _notorietyBar.SetValues(_notorietyManager.Value, _notorietyManager.MaxValue);
        // Clamped at zero for display, matching EndTurn, which ignores non-positive rates.
        _notorietyIncreaseDelta.text = "+" + Mathf.Max(_notorietyManager.NotorietyPerTurn, 0);
        _notorietyLevelText.text = _notorietyManager.Notoriety.ToString();

        _goldBar.SetValues(_influenceManager.Gold, _influenceManager.MaxGold);
        _goldIncreaseDelta.text = "+" + _influenceManager.GoldPerTurn;

        // Reads the psychometer only when it was set up; otherwise the manager is null.
        if (_psychometerBar.gameObject.activeSelf)
        {
            _psychometerBar.SetValues(_psychometerManager.PsychoValue, PsychometerManager.kMaxPsychoValue);
        }

        if (_scaleTweener.IsRunning())
        {
            _scaleTweener.Update();
            _notorietyBar.transform.localScale = _scaleTweener.GetValue();

            // When the grow tween ends away from the rest scale, a quarter-second shrink back
            // starts. The shrink ends at rest, so it does not chain again.
            if (!_scaleTweener.IsRunning() && _notorietyBar.transform.localScale != _standarNotorietyScale)
            {
                _scaleTweener = Tweener.Tween(_notorietyBar.transform.localScale, _standarNotorietyScale, .25f, TweenAlgorithms.TweenType.Linear);
            }
        }
    }

    public void CreateNotorietyMessage(string message)
    {
        GameObject messageGo = Instantiate(Resources.Load("UI/NotorietyMessage")) as GameObject;
        messageGo.GetComponent<TextMesh>().text = message;
        messageGo.transform.position = _notorietyMessageStartPoint.position;

        // Grows the bar by 0.25 on each axis over a quarter second, restarting from the current
        // scale if a pulse is already running.
        _scaleTweener = Tweener.Tween(_notorietyBar.transform.localScale, _standarNotorietyScale + new Vector3(.25f, .25f, .25f), .25f, TweenAlgorithms.TweenType.Linear);
    }

	public void TurnBegan() {
		// The psychometer is null unless SetupPsychometer ran, so other sorcerer variants skip the
		// decay.
		if (_psychometerManager != null) {
			_psychometerManager.TurnBegan();
		}
	}
}
