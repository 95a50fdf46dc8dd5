/*
 * Toggles muting of either music or sound effects, as chosen by _muteType, and shows _activeImage
 * while that audio is on. Awake reads the starting state from the saved settings. Each Activate
 * mutes or unmutes the matching manager and flips the state.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour
{
    private bool _isMuted;
    public GameObject _activeImage;
    public MuteType _muteType;

    public enum MuteType
    {
        Music,
        Sound
    }

    private void Awake()
    {
        _isMuted = _muteType == MuteType.Music ? !SaveSystem.DoesMusicPlay() : !SaveSystem.DoesSoundPlay();
        _activeImage.SetActive(!_isMuted);
    }

	[Signal]
    public void Activate()
    {
        if (_muteType == MuteType.Music)
        {
            if (_isMuted)
            {
                MusicManager.Instance.Unmute();
            }
            else
            {
                MusicManager.Instance.Mute();
            }
        }
        else
        {
            if (_isMuted)
            {
                SFXAudioManager.Instance.Unmute();
            }
            else
            {
                SFXAudioManager.Instance.Mute();
            }
        }
        _isMuted = !_isMuted;
        _activeImage.SetActive(!_isMuted);
    }
}
