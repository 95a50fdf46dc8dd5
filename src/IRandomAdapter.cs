/*
 * Random number source giving an int or float within a range, or a plain float.
 */
using UnityEngine;

public interface IRandomAdapter {

    int Range(int start, int end);
    float Range(float start, float end);
    float Value();
}
