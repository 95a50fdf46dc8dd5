/*
 * Runs a character start button. Each frame it enables or disables the button, and dims the
 * background, depending on whether the save system reports the character as unlocked. Activate
 * fades the black sprite to opaque over one second and runs the screen transition. It also stores
 * the character and the daily-challenge flag for the next scene, fades out the title music and
 * loads the Game scene one second later.
 */
using UnityEngine;

//For the game Start button.
public class StartGame : MonoBehaviour {
    public FilledSprite _black;
    public ScreenTransition _screenTransition;
    public TextMesh _unlockText;
    public GameObject _background;
    public Game.CharacterType _characterToUse;    
    public bool _isDailyChallenge;
    private Color _unlocked;
    private Color _locked;
    private GenericButton _button;

    void Start()
    {
        if (_background != null)
        {
            _unlocked = _background.renderer.material.color;
            // The locked color is 70% of the unlocked one.
            _locked = 0.7F*_background.renderer.material.color;
        }
        // Multiplying also scaled alpha, so alpha is set back to opaque here; this runs even
        // without a background.
        _locked.a = 1;
        _button = gameObject.GetComponent<GenericButton>();
    }

    void Update()
    {
        if (SaveSystem.IsCharacterUnlocked(_characterToUse))
        {
            Unlock();
        }
        else {
            Lock();
        }
    }

    void Unlock()
    {
        if (_unlockText != null)
        {
            _unlockText.gameObject.SetActive(false);
        }
        // The color is written only when the button was disabled, so it changes once per state
        // switch and not on every frame.
        if (_background != null && !_button.enabled)
        {
            _background.renderer.material.color = _unlocked;
        }
        _button.enabled = true;
    }
    void Lock()
    {
        if (_unlockText != null)
        {
            _unlockText.gameObject.SetActive(true);
        }
        
        if (_background != null && _button.enabled)
        {
            _background.renderer.material.color = _locked;
        }
        _button.enabled = false;
    }

    [Signal]
    public void Activate()
    {
        ColorTo system = _black.gameObject.AddComponent<ColorTo>();
        // Only alpha changes in the end color, so the sprite fades in while keeping its own color.
        system._endColor = _black.renderer.material.color;
        system._endColor.a = 1;
        system._duration = 1;
        system._delay = 0;
        if (_screenTransition != null)
        {
            _screenTransition.Activate();
        }

        BetweenSceneData.Instance._characterType = _characterToUse;
        BetweenSceneData.Instance._isDailyChallenge = _isDailyChallenge;
        
        MusicManager.Instance.FadeOutTitleMusic();
        // The one-second delay equals the fade duration set above.
        Invoke("LoadLevel", 1);
    }

    void LoadLevel() {
        Application.LoadLevel("Game");
    }
}
