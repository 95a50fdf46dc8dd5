/*
 * Plays named sound effects, each picking a random clip from its configured set, on child
 * AudioSources used in rotation, so consecutive sounds go to different sources when there are
 * several. The single instance is created from a Resources prefab on first access and is kept
 * across scene loads. Awake builds the name lookup from the inspector-set details. The mute state
 * starts from the saved sound setting, and Mute and Unmute write it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SFXAudioManager : MonoBehaviour, ISFXAudioManager
{
    #region PRIVATE_VARIABLES
    Dictionary<string, SoundClip> _nameToSoundClips = new Dictionary<string, SoundClip>();
    AudioSource[] _sources;
    int _sourceIndex = 0;
    bool _isMuted;
    #endregion

    #region PUBLIC_VARIABLES
    public SoundDetails[] _soundDetails;
    #endregion

    static SFXAudioManager _instance = null;
    public static SFXAudioManager Instance
    {
        get 
        {
            if(_instance == null)
            {
                // The component's Awake runs during Instantiate, so the lookup is built before the
                // instance is returned.
                GameObject newAudioPlayer = Instantiate(Resources.Load("Prefabs/SFXAudioManager")) as GameObject;
                _instance = newAudioPlayer.GetComponent<SFXAudioManager>();
            }
            return _instance;
        }
    }
    
    void Awake()
    {
        _isMuted = !SaveSystem.DoesSoundPlay();
        // Only child AudioSources present at Awake join the rotation.
        _sources = gameObject.GetComponentsInChildren<AudioSource>();
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<AudioListener>();
        foreach(SoundDetails detail in _soundDetails)
        {
            // If two entries share a sound name, the later one wins.
            _nameToSoundClips[detail._soundName] = new SoundClip(detail._sounds, detail._volume);
        }
    }

    public void Play(string soundName)
    {
        // Unknown names are skipped silently, and every sound is skipped while muted.
        if(_isMuted || !_nameToSoundClips.ContainsKey(soundName))
        {
            return;
        }

        // With three sources, successive calls use sources 0, 1, 2, then 0 again.
        _nameToSoundClips[soundName].Play(_sources[_sourceIndex]);
        _sourceIndex++;
        if(_sourceIndex >= _sources.Length)
        {
            _sourceIndex = 0;
        }
    }

    public void PlayClick()
    {
        Play("Click");
    }

    public void PlayError()
    {
        Play("FailClick");
    }

    public void Mute()
    {
        SaveSystem.DisableSound();
        _isMuted = true;
    }

    public void Unmute()
    {
        SaveSystem.AllowSound();
        _isMuted = false;
        // The confirming click is audible because _isMuted was cleared first.
        PlayClick();
    }

    #region HELPER_CLASSES
    [System.Serializable]
    public class SoundDetails
    {
        public AudioClip[] _sounds;
        public string _soundName;
        public float _volume = 1f;
    }

    class SoundClip
    {
        private AudioClip[] _sounds;
        private float _volume;

        public SoundClip(AudioClip[] sounds, float volume)
        {
            _sounds = sounds;
            _volume = volume;
        }

        public void Play(AudioSource source)
        {
            // The integer Random.Range excludes its max, so any clip in the array can be chosen.
            source.clip = _sounds[Random.Range(0, _sounds.Length)];
            source.volume = _volume;
            source.Play();
        }
    }
    #endregion
}
