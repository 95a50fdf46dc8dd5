/*
 * Builds a frame on Start from the inspector width and height, using the Border on the same
 * object.
 */
using UnityEngine;

public class BorderTest : MonoBehaviour

{
    public int _width = 10;
    public int _height = 5;

    public void Start()
    {
        Border border = GetComponent<Border>();

        border.CreateBorder(_width, _height);
    }
}
