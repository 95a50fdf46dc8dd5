/*
 * Asks the music manager for title music 0.1 seconds after Start.
 */
using UnityEngine;

public class StartTitleMusic : MonoBehaviour
{
    private void Start()
    {
        // Invoke finds Play by name, so renaming Play breaks this.
        Invoke("Play", .1f);
    }

    private void Play()
    {
        MusicManager.Instance.PlayTitleMusic();
    }
}
