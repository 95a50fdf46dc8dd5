/*
 * Builds and coordinates the sorcerer's on-screen panels: two card hands for combat and world
 * spells, three tab strips loaded from Resources prefabs, and the sheets those tabs show and hide.
 * The constructor sets up the hands, the spell tabs and the end turn button. SetSpellList and
 * SetupArmyStatsTab add the remaining strips, and both must have run before Update or ScootIn,
 * which read the objects they create. Tab activation events are routed to show and hide calls, and
 * each tab's deactivation undoes its activation. The class is not a MonoBehaviour, so Update runs
 * only when its owner calls it; it uses Time.deltaTime, so it expects one call per frame, and it
 * refreshes tab labels, moves scooted strips beside their sheets and counts down temporary
 * reveals.
 */
using UnityEngine;

public class SorcererUIManager
{
    private Tab _combatSpellsTab;
    private Tab _worldSpellsTab;
    private Tab _armyTab;
    private Tab _spellsTab;
    private Tab _artifactsTab;

    private CardHand _combatSpellsHand;
    private CardHand _worldSpellsHand;

    private ArmySheet _armySheet;
    private PlayerCharacter _pc;
    private ArtifactSheet _artifactSheet;
    private SpellList _spellList;

    private bool _uiScooted = false;

    private float _scootedTimer = 0f;

    /// <summary>
    /// The two scoot flags decide whether Update repositions the matching tab strip each frame;
    /// only the ScootIn methods set them.
    /// </summary>
    private bool _artifactsSpellsScooted = false;
    private bool _armyScooted = false;

    /// <summary>
    /// Seconds left on a temporary reveal started by TempShowArmy or TempShowArtifacts; zero or
    /// below means no reveal is pending.
    /// </summary>
    private float _tempArmyVisibleTimer = 0;
    private float _tempStatsVisibleTimer = 0;
    private float _tempArtifactsVisibleTimer = 0;

    /// <summary>
    /// Length of a temporary reveal, 1.5 seconds.
    /// </summary>
    private static float kTempVisibleTime = 1.5f;

    GameObject _armyStatsTabsGo;
    float _armyStatsTabsStandardX;

    GameObject _artifactsSpellsTabsGo;
    /// <summary>
    /// X of the artifacts/spells strip as instantiated, before any scooting;
    /// UpdateArtifactSpellsTabPosition never places the strip left of it.
    /// </summary>
    float _artifactsSpellsTabsStandardX;

    public Tab CombatSpellsTab { get{ return _combatSpellsTab; } }
    public Tab WorldSpellsTab { get{ return _worldSpellsTab; } }
    public CardHand CombartCardHand { get { return _combatSpellsHand; } }
    public CardHand WorldCardHand { get { return _worldSpellsHand; } }

    private GameObject _spellTabs;

    private SimpleButton _endTurnButton;

    public SimpleButton EndTurnButton
    {
        get
        {
            return _endTurnButton;
        }
    }

    public Tab SpellsTab
    {
        get
        {
            return _spellsTab;
        }
    }

    /// <summary>
    /// Hands are created first, so they already exist if making the world tab active inside
    /// SetupSpellTabs raises its handler, which uses _worldSpellsHand.
    /// </summary>
    public SorcererUIManager()
    {
        SetupSpellHands();
        SetupSpellTabs();
        SetupEndTurnButton();
    }

    void SetupEndTurnButton()
    {
        GameObject buttonGO = (GameObject)GameObject.Instantiate(Resources.Load("UI/EndTurnButton"));
        _endTurnButton = buttonGO.GetComponent<SimpleButton>();
    }

    /// <summary>
    /// Each call also instantiates the artifact sheet and the artifacts/spells tab strip, so a
    /// second call would create a second copy of both.
    /// </summary>
    public void SetSpellList( SpellList spellList )
    {
        _spellList = spellList;
        SetupArtifactSpellListTab();
    }

    void SetupSpellHands()
    {
        SetupCombatSpellHand();
        SetupWorldSpellHand();
    }

    void SetupCombatSpellHand()
    {
        GameObject combatCardHandObject = (GameObject)GameObject.Instantiate( Resources.Load( "UI/CardHand" ) );
        _combatSpellsHand = combatCardHandObject.GetComponent<CardHand>();
        // Only the combat hand has its combo helper cards set up this way.
        combatCardHandObject.GetComponentInChildren<ComboCards>().ManageCombatHelperCards();
        FactoryRegistrationManager.RegisterCombatCardHand( _combatSpellsHand );

        combatCardHandObject.name = "CombatSpells";
    }

    void SetupWorldSpellHand()
    {
        GameObject worldCardHandObject = (GameObject)GameObject.Instantiate( Resources.Load( "UI/CardHand" ) );
        _worldSpellsHand = worldCardHandObject.GetComponent<CardHand>();
        FactoryRegistrationManager.RegisterWorldCardHand( _worldSpellsHand );

        worldCardHandObject.name = "WorldSpells";
    }

    /// <summary>
    /// Both spell tabs share one TabManager, and the world tab starts active.
    /// </summary>
    void SetupSpellTabs()
    {
        _spellTabs = (GameObject)GameObject.Instantiate( Resources.Load("UI/SpellTabs" ));
        TabManager spellTabManager = _spellTabs.GetComponent<TabManager>();

        _combatSpellsTab = spellTabManager.AddTab( "Combat Spells" );
        _combatSpellsTab.TabActivatedEvent += CombatSpellsTabActivated;
        _combatSpellsTab.TabDeactviatedEvent += CombatSpellTabDeactivated;

        _worldSpellsTab = spellTabManager.AddTab( "World Spells" );
        _worldSpellsTab.TabActivatedEvent += WorldSpellsTabActivated;
        _worldSpellsTab.TabDeactviatedEvent += WorldSpellsTabDeactivated;
        _worldSpellsTab.SetActive();
    }

    /// <summary>
    /// Activating a spell tab calls Hide on its hand, and deactivating it calls MoveOffscreen; both
    /// hands are paired this way. Only the combat tab also scoots in the spell tab strip.
    /// </summary>
    void CombatSpellsTabActivated( Tab t )
    {
        ScootInSpellsTabs();
        _combatSpellsHand.Hide();
    }

    void CombatSpellTabDeactivated( Tab t )
    {
        _combatSpellsHand.MoveOffscreen();
    }

    void WorldSpellsTabActivated( Tab t )
    {
        _worldSpellsHand.Hide();
    }

    void WorldSpellsTabDeactivated( Tab t )
    {
        _worldSpellsHand.MoveOffscreen();
    }

    void SetupArtifactSpellListTab()
    {
        GameObject artifactSheetObject = (GameObject)GameObject.Instantiate( Resources.Load("UI/ArtifactSheet") );
        _artifactSheet = artifactSheetObject.GetComponent<ArtifactSheet>();

        _artifactsSpellsTabsGo = (GameObject)GameObject.Instantiate( Resources.Load("UI/SpellsArtifactsTabs" ));
        TabManager artifactSpellTabManager = _artifactsSpellsTabsGo.GetComponent<TabManager>();

        _artifactsSpellsTabsStandardX = _artifactsSpellsTabsGo.transform.position.x;

        _artifactsTab = artifactSpellTabManager.AddTab( "Artifacts" );
        _artifactsTab.TabActivatedEvent += ArtifactsTabActivated;
        _artifactsTab.TabDeactviatedEvent += ArtifactsTabDeactivated;

        _spellsTab = artifactSpellTabManager.AddTab( "Gain\nSpells\n(3)" );
        _spellsTab.TabActivatedEvent += SpellsTabActivated;
        _spellsTab.TabDeactviatedEvent += SpellsTabDeactivated;
    }

    /// <summary>
    /// The artifacts and spells tabs share one strip, so activating either one hides the other's
    /// panel.
    /// </summary>
    void ArtifactsTabActivated( Tab t )
    {
        _artifactSheet.Show( 0f );
        _spellList.Hide();
    }

    void ArtifactsTabDeactivated( Tab t )
    {
        _artifactSheet.Hide();
    }

    void SpellsTabActivated( Tab t )
    {
        _spellList.Show();
        _artifactSheet.Hide();
    }

    void SpellsTabDeactivated( Tab t )
    {
        _spellList.Hide();
    }

    /// <summary>
    /// Must run after SetSpellList: the artifact events subscribed here forward to _artifactSheet,
    /// which SetSpellList creates. Until this runs, _armySheet is null and TempShowArmy returns at
    /// once.
    /// </summary>
    public void SetupArmyStatsTab( ArmySheet armySheet, PlayerCharacter pc, SorcererLevelUpSystem levelUpSystem )
    {
        _armySheet = armySheet;
        _pc = pc;

        pc.Formation.CharacterAddedToFormationEvent += ArmySizeIncreased;

        _armyStatsTabsGo = (GameObject)GameObject.Instantiate( Resources.Load("UI/ArmyStatsTabs" ));
        TabManager armyStatsTabManager = _armyStatsTabsGo.GetComponent<TabManager>();

        _armyStatsTabsStandardX = _armyStatsTabsGo.transform.position.x;

        // Initial label only; once the army strip is scooted, UpdateArmyStatsTabPosition rewrites
        // it every frame from the formation size.
        _armyTab = armyStatsTabManager.AddTab( "Army\n(3/5)" );
        _armyTab.TabActivatedEvent += ArmyTabActivated;
        _armyTab.TabDeactviatedEvent += ArmyTabDeactivated;
        levelUpSystem.ArtifactPickedEvent += ArtifactPicked;
        levelUpSystem.ArtifactRemovedEvent += ArtifactRemoved;
    }

    public void ArtifactPicked( IArtifact artifact )
    {
        _artifactSheet.AddArtifact(artifact);
    }

    public void ArtifactRemoved( IArtifact artifact )
    {
        _artifactSheet.RemoveArtifact( artifact );
    }

    void ArmyTabActivated( Tab t )
    {
        _armySheet.Show();
    }

    void ArmyTabDeactivated( Tab t )
    {
        _armySheet.Hide();
    }

    /// <summary>
    /// Rebuilds the spells tab label each frame: 2 points gives "Gain\nSpells\n(2)", and 0 points
    /// drops the count.
    /// </summary>
    public void Update()
    {
        if (_spellList.SpellPoints > 0)
        {
            _spellsTab.SetTabName( "Gain\nSpells\n(" + _spellList.SpellPoints + ")" );
        }
        else
        {
            _spellsTab.SetTabName( "Gain\nSpells" );
        }

        if( _armyScooted )
        {
            UpdateArmyStatsTabPosition();
        }

        UpdateTempVisibleTimers();

        if( _artifactsSpellsScooted )
        {
            UpdateArtifactSpellsTabPosition();
        }
    }

    /// <summary>
    /// Pins the army strip to the army sheet's left edge, its centre x minus half its width: a
    /// sheet centred at x=200 and 100 wide puts the strip at 150.
    /// </summary>
    private void UpdateArmyStatsTabPosition()
    {
        float xPos = _armyStatsTabsStandardX;

        float minXForArmy = _armySheet.transform.position.x - (_armySheet.GetWidth()/2f);

        xPos = minXForArmy;

        _armyStatsTabsGo.transform.position = new Vector3( xPos, _armyStatsTabsGo.transform.position.y, _armyStatsTabsGo.transform.position.z );
        // Shows the character count minus one: a formation of 4 characters reads "Army\n(3/5)".
        _armyTab.SetTabName( "Army\n(" + (_pc.Formation.Characters.Count - 1) + "/5)" );
    }

    /// <summary>
    /// Uses the largest of the strip's original x, the spell list's x, and the artifact sheet's
    /// right edge plus a 10 margin. With original 300, a sheet centred at 250 and 200 wide (edge
    /// 350, plus 10 gives 360) and a spell list at 320, the strip goes to 360.
    /// </summary>
    private void UpdateArtifactSpellsTabPosition()
    {
        float xPos = _artifactsSpellsTabsStandardX;

        float artifactMinX = _artifactSheet.transform.position.x + (_artifactSheet.GetWidth()/2f) + 10f;
        float spellMinX = _spellList.GetXPosition();

        xPos = Mathf.Max( xPos, Mathf.Max( spellMinX, artifactMinX ) );

        _artifactsSpellsTabsGo.transform.position = new Vector3( xPos, _artifactsSpellsTabsGo.transform.position.y, _artifactsSpellsTabsGo.transform.position.z );
    }

    /// <summary>
    /// A timer is counted down only while it is positive. When it reaches zero, SetInactive is
    /// called on the tab to end the reveal, but not if the player activated the tab in the
    /// meantime, so a tab opened by hand stays open.
    /// </summary>
    private void UpdateTempVisibleTimers()
    {
        if( _tempArmyVisibleTimer > 0 )
        {
            UpdateTempArmyVisibleTimer();
        }

        if( _tempArtifactsVisibleTimer > 0 )
        {
            _tempArtifactsVisibleTimer -= Time.deltaTime;

            if( _tempArtifactsVisibleTimer <= 0 && _artifactsTab.IsTabActive == false )
            {
                _artifactsTab.SetInactive();
            }
        }
    }

    private void UpdateTempArmyVisibleTimer()
    {
        _tempArmyVisibleTimer -= Time.deltaTime;

        if( _tempArmyVisibleTimer <= 0 && _armyTab.IsTabActive == false )
        {
            _armyTab.SetInactive();
        }
    }

    /// <summary>
    /// Any character joining the formation briefly reveals the army sheet.
    /// </summary>
    private void ArmySizeIncreased( CombatCharacter newCombatant )
    {
        TempShowArmy();
    }

    /// <summary>
    /// Does nothing before SetupArmyStatsTab or while the army tab is open. Otherwise it scoots the
    /// army strip in, which turns on per-frame tracking, and resets the timer to 1.5 s; repeated
    /// calls restart the timer rather than add to it.
    /// </summary>
    public void TempShowArmy()
    {
        if( null == _armySheet || _armyTab.IsTabActive == true )
        {
            return;
        }

        ScootInArmyTab();

        _armySheet.Show();

        _tempArmyVisibleTimer = kTempVisibleTime;
    }

    /// <summary>
    /// Unlike TempShowArmy, this does not scoot the strip in; it only shows the sheet and starts
    /// the timer.
    /// </summary>
    public void TempShowArtifacts()
    {
        if( null == _artifactSheet || _artifactsTab.IsTabActive == true )
        {
            return;
        }

        _artifactSheet.Show( 0f );

        _tempArtifactsVisibleTimer = kTempVisibleTime;
    }

    public void ScootInArtifactSpellsTab()
    {
        _uiScooted = true;
        _artifactsSpellsScooted = true;

        TabManager artifactSpellTabManager = _artifactsSpellsTabsGo.GetComponent<TabManager>();
        artifactSpellTabManager.ScootIn();
    }

    public void ScootInArmyTab()
    {
        _uiScooted = true;
        _armyScooted = true;

        TabManager tabManager = _armyStatsTabsGo.GetComponent<TabManager>();
        tabManager.ScootIn();
    }

    /// <summary>
    /// Sets no per-strip flag, so the spell tab strip is scooted but not moved by Update
    /// afterwards.
    /// </summary>
    public void ScootInSpellsTabs()
    {
        _uiScooted = true;

        TabManager tabManager = _spellTabs.GetComponent<TabManager>();
        tabManager.ScootIn();
    }

    /// <summary>
    /// Reads both the artifacts/spells and army strips, so SetSpellList and SetupArmyStatsTab must
    /// both have run. It scoots all three strips, hides the world hand and turns on tracking for
    /// both strips that Update moves.
    /// </summary>
    public void ScootIn()
    {
        TabManager artifactSpellTabManager = _artifactsSpellsTabsGo.GetComponent<TabManager>();
        artifactSpellTabManager.ScootIn();

        TabManager tabManager = _armyStatsTabsGo.GetComponent<TabManager>();
        tabManager.ScootIn();

        TabManager spellTabManager = _spellTabs.GetComponent<TabManager>();
        spellTabManager.ScootIn();

        _worldSpellsHand.Hide();

        _uiScooted = true;
        _artifactsSpellsScooted = true;
        _armyScooted = true;
    }
}
