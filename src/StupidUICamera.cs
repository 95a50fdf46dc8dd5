/*
 * Publishes this object's Camera in a static property once Start runs; it is null before that, and
 * the last instance started wins.
 */
using UnityEngine;

public class StupidUICamera : MonoBehaviour
{
    private static Camera _camera;

    public static Camera StupidCamera
    {
        get
        {
            return StupidUICamera._camera;
        }
    }

    private void Start()
    {
        StupidUICamera._camera = this.GetComponent<Camera>();
    }
}
