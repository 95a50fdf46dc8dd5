/*
 * Persistent music player. A lazily created singleton, loaded from a prefab, plays either title
 * music or a shuffled in-game playlist on one AudioSource and reshuffles when the playlist ends.
 * Fading lowers the volume each frame. Each play first checks SaveSystem's music setting, and Mute
 * and Unmute switch that setting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour {

	public MusicDetails _titleMusic;
	public List<MusicDetails> _inGameMusic;

	List<MusicDetails> _shuffledMusic;

	[System.Serializable]
	public class MusicDetails {
		public AudioClip _song;
		public float _volume = 1.0f;
	}

	static MusicManager _instance = null;
	/// <summary>
	/// The first access instantiates the prefab and also reads SFXAudioManager.Instance, discarding
	/// the result.
	/// </summary>
	public static MusicManager Instance {
		get {
			if (_instance == null) {
				GameObject managerPrefab = Instantiate( Resources.Load("Prefabs/MusicManager" ) ) as GameObject;
				_instance = managerPrefab.GetComponent<MusicManager>();
				SFXAudioManager audio = SFXAudioManager.Instance;
			}
			return _instance;
		}
	}

	AudioSource _source;

	/// <summary>
	/// While true, Update lowers volume by 2 per second, so full volume reaches zero in half a
	/// second; either Play method clears it.
	/// </summary>
	bool _fadingOut = false;

	void Awake() {
		_source = gameObject.GetComponentInChildren<AudioSource>();

		// Keeps the single instance alive across scene loads.
		DontDestroyOnLoad( gameObject );
	}

	public void PlayTitleMusic() {
		_fadingOut = false;
		PlayMusicDetails( _titleMusic );
	}

	void PlayMusicDetails(MusicDetails musicDetails) {
		// With music off, nothing changes: the clip is not swapped and playback does not start.
		if (!SaveSystem.DoesMusicPlay()) return;

		_source.clip = musicDetails._song;
		_source.volume = musicDetails._volume;
		_source.Play();
	}

	public void PlayInGameMusic() {
		_fadingOut = false;
		// Swaps each slot with a random slot at or after it, so every order is equally likely; order varies each pass through the playlist.
		_shuffledMusic = new List<MusicDetails>(_inGameMusic);
		for(int index = 0; index < _shuffledMusic.Count; ++index) {
			int swapIndex = Random.Range(index, _shuffledMusic.Count);
			MusicDetails temp = _shuffledMusic[swapIndex];
			_shuffledMusic[swapIndex] = _shuffledMusic[index];
			_shuffledMusic[index] = temp;
		}
		// Started by name so that StopCoroutine("PlayShuffledMusic") in the fade and mute methods
		// can stop it.
		StartCoroutine( "PlayShuffledMusic" );
	}

	IEnumerator PlayShuffledMusic() {
		foreach( MusicDetails musicDetails in _shuffledMusic) {
			PlayMusicDetails( musicDetails );
			// Waits the song's length plus a half-second gap before the next track.
			yield return new WaitForSeconds( musicDetails._song.length + 0.5f);
		}
		// After the last song, reshuffles and starts a fresh coroutine, so the playlist loops
		// until stopped.
		PlayInGameMusic();
	}

	public void FadeOutInGameMusic() {
		StopCoroutine( "PlayShuffledMusic" );
		_fadingOut = true;
	}

	public void FadeOutTitleMusic() {
		_fadingOut = true;
	}

	void Update() {
		if (_fadingOut) {
			_source.volume -= Time.deltaTime * 2.0f;
		}
	}

	public void Mute() {
		SaveSystem.DisableMusic();
		StopCoroutine( "PlayShuffledMusic" );
		// The source is silenced, not stopped.
		_source.volume = 0.0f;
		SFXAudioManager.Instance.PlayClick();
	}

	public void Unmute() {
		SaveSystem.AllowMusic();
		// Always resumes with the title track, not the in-game playlist.
		PlayTitleMusic();
		SFXAudioManager.Instance.PlayClick();
	}
}
