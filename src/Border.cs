/*
 * Frames a width-by-height rectangle centred on this object with eight instantiated pieces: the
 * corner prefab turned in 90° steps for the four corners, and the stretched top and left prefabs
 * for the edges. Every piece is parented here and tracked, so CreateBorder can rebuild the frame
 * and SetAlpha can tint all of it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Border : MonoBehaviour
{
    public GameObject _topPrefab;
    public GameObject _leftPrefab;
    public GameObject _topleftPrefab;

    public float _borderWidth = 10;

    private List<GameObject> _borderGOs = new List<GameObject>();

    public void CreateBorder(int width, int height)
    {
        // Calling this again destroys the earlier pieces first, so frames never pile up.
        if(_borderGOs.Count > 0)
        {
            Clear();
        }

        CreateBorders(width, height);
    }

    public void Clear()
    {
        foreach(GameObject go in _borderGOs)
        {
            Destroy(go);
        }
        _borderGOs.Clear();
    }

    private void CreateBorders(int width, int height)
    {
        // Uses world position and treats the size as world units; for example, a width of 10 at x
        // 0 puts the corners at x -5 and x 5.
        float x = transform.position.x;
        float y = transform.position.y;
        //Left top
        CreateBorder(_topleftPrefab, x - width / 2f, y + height / 2f, Quaternion.identity, _borderWidth, _borderWidth);
        //Left bottom
        CreateBorder(_topleftPrefab, x - width / 2f, y - height / 2f, Quaternion.Euler(0, 0, 90), _borderWidth, _borderWidth);

        //Right bottom
        CreateBorder(_topleftPrefab, x + width / 2f, y - height / 2f, Quaternion.Euler(0, 0, 180), _borderWidth, _borderWidth);

        //Right Top
        CreateBorder(_topleftPrefab, x + width / 2f, y + height / 2f, Quaternion.Euler(0, 0, 270), _borderWidth, _borderWidth);

        // Edges are shortened by half a border width so they meet the corners; for example, a
        // width of 100 with a border of 10 gives a top edge scale of 95.
        float borderOffset = _borderWidth / 2;
        //top
        CreateBorder(_topPrefab, x, y + height / 2f, Quaternion.identity, width - borderOffset, _borderWidth);

        //bottom
        CreateBorder(_topPrefab, x, y - height / 2f, Quaternion.Euler(0, 0, 180), width - borderOffset, _borderWidth);

        //left
        CreateBorder(_leftPrefab, x - width / 2f, y, Quaternion.identity, _borderWidth, height - borderOffset);

        //right
        CreateBorder(_leftPrefab, x + width / 2f, y, Quaternion.Euler(0, 0, 180), _borderWidth, height - borderOffset);


    }

    private void CreateBorder(GameObject prefab, float x, float y, Quaternion rotation, float xScale, float yScale)
    {
        // All pieces share the frame's z.
        GameObject border = Instantiate(prefab, new Vector3(x, y, transform.position.z), rotation) as GameObject;
        border.transform.localScale = new Vector3(xScale, yScale, 1);
        border.transform.parent = transform;
        _borderGOs.Add(border);
    }

    public void SetAlpha(float alpha)
    {
        foreach(GameObject border in _borderGOs)
        {
            // A white tint with the given alpha fades every piece; each piece needs a
            // FilledSprite.
            border.GetComponent<FilledSprite>().SetTintColor(new Color(1,1,1,alpha));
        }
    }
}
