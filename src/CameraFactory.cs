/*
 * Creates cameras from PrefabHolder prefabs. The player-following kind is initialised with the
 * GameObject stored by RegisterPlayerGameObject, so registration must happen first or Init
 * receives null.
 */
using UnityEngine;

public class CameraFactory : MonoBehaviour 
{
    static GameObject _playerGameObject;

    public static void RegisterPlayerGameObject (GameObject playerGameObject)
    {
        _playerGameObject = playerGameObject;
    }

    public static PlayerFollowingCamera CreatePlayerFollowingCamera ()
    {
        GameObject camera = Instantiate (PrefabHolder.GetPlayerFollowingCameraPrefab ()) as GameObject;
        PlayerFollowingCamera controller = camera.GetComponent <PlayerFollowingCamera> ();
        controller.Init (_playerGameObject);
        
        return controller;
    }

    public static Camera CreateUnmovingCamera ()
    {
        GameObject camera = Instantiate (PrefabHolder.GetUnmovingCameraPrefab ()) as GameObject;
        Camera controller = camera.GetComponent <Camera> ();

        return controller;
    }
}
