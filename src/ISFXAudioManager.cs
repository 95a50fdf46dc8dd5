/// <summary>
/// Sound effect player that plays a clip by name, with separate click and error calls.
/// </summary>
public interface ISFXAudioManager {

    void Play(string audioName);
    void PlayClick();
    void PlayError();
}
