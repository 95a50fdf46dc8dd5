/*
 * Draws a horizontal bar of _width by _height. An empty bar forms the background and a full bar is
 * shrunk to the current fraction and kept aligned to its left edge. An optional burn bar holds an
 * earlier fraction and changes only when ApplyBurn is called. Sizes are divided by the parent's
 * world scale so the bar keeps the same size under any parent. Init must run before use because it
 * assigns the materials.
 */
using UnityEngine;

public class PercentBar : MonoBehaviour
{
    public FilledSprite _fullBar;
    public FilledSprite _emptyBar;
    public FilledSprite _burnBar;
    public TextMesh _textMesh;
    private bool _useBurn;   

    public int _width = 500, _height = 100;

    private float _percentFull = 1;
    /// <summary>
    /// Holds the fraction from the last ApplyBurn; the burn bar is drawn at this value until
    /// ApplyBurn runs again.
    /// </summary>
    private float _burnPercent = 1;
    public TextMesh TextMesh {
        get {
            return _textMesh;
        }
    }

    public int Width {
        get {
            return _width;
        } set {
            _width = value;
            if (_emptyBar != null) {
                _emptyBar.transform.localScale = new Vector3(_width, _height, 0);
            }
        }
    }

    public int Height {
        get {
            return _height;
        } set {
            _height = value;
            if (_emptyBar != null)
            {
                _emptyBar.transform.localScale = new Vector3(_width, _height, 0);
            }
        }
    }   
    public void Init(Color activeColor, Color inactiveColor)
    {
        // Both bars get new Material copies built from the full bar's material, so each bar can
        // have its own color.
        Material bestilla = _fullBar.renderer.material;

        Material material = new Material(bestilla);
        material.color = activeColor;
        _fullBar.renderer.material = material;

        Material empty = new Material(bestilla);
        empty.color = inactiveColor;
        _emptyBar.renderer.material = empty;
        
        SetPercent(1);

        if (_burnBar != null) {
            // The burn bar stays hidden until UseBurn turns it on.
            _burnBar.gameObject.SetActive(false);
        }
    }

    public void UseBurn(Color burnColor) {
        _useBurn = true;
        _burnBar.gameObject.SetActive(true);

        Material material = new Material(_fullBar.renderer.material);
        material.color = burnColor;
        _burnBar.renderer.material = material;
        SetPercent(1);
        // This runs after SetPercent, so the position and scale set here override the ones
        // UpdateBurnBarSize just applied, until the next SetPercent call.
        _burnBar.transform.position = _emptyBar.transform.position + new Vector3(0,0,-0.5f);
        _burnBar.transform.localScale = _emptyBar.transform.localScale;        
    }

    /// <summary>
    /// Without a text mesh the bar is not refreshed each frame. With one, the current fraction is
    /// applied again every frame, and the text is moved 10 units in front of the bar.
    /// </summary>
    public void Update() {
        if (_textMesh == null)
        {
            return;
        }
        SetPercent(_percentFull);
        _textMesh.transform.position = _emptyBar.transform.position + new Vector3(0, 0, -10);
    }

    public void SetValues(float current, float max) {
        // A zero max leaves the bar unchanged, which avoids dividing by zero.
        if (max == 0) {
            return;
        }
        // The fraction is not clamped, so for example 150/100 gives 1.5 and a full bar wider than
        // the empty bar.
        SetPercent(current / max);
        if (_textMesh == null) {
            return;
        }
        _textMesh.gameObject.SetActive(true);
        _textMesh.transform.position = _emptyBar.transform.position + new Vector3(0, 0, -1); 
        _textMesh.text = current.ToString() + "/" + max.ToString();
    }
    public void SetPercent(float percent) {
        _percentFull = percent;

        Vector3 intendedSize = GetIntendedLocalScale();
        _emptyBar.transform.localScale = intendedSize;
        _fullBar.transform.localScale = new Vector3(intendedSize.x*_percentFull, intendedSize.y, 1F);

        // Shifts the full bar left by half of its missing width so the left edges line up. For
        // example, with a world width of 500 and a fraction of 0.6, the offset is -(500*0.4)/2 =
        // -100.
        _fullBar.transform.position = transform.position + new Vector3(-(_emptyBar.transform.lossyScale.x*(1 - _percentFull))/2, 0 ,-1);
        _emptyBar.transform.position = transform.position;

        if (_useBurn) {
            UpdateBurnBarSize();
        }
    }

    public void ApplyBurn() {
        _burnPercent = _percentFull;
        UpdateBurnBarSize();
    }

    private void UpdateBurnBarSize() {
        Vector3 intendedSize = GetIntendedLocalScale();
        _burnBar.transform.localScale = new Vector3(intendedSize.x*_burnPercent, intendedSize.y, 1F);

        _burnBar.transform.position = transform.position + new Vector3(-(_emptyBar.transform.lossyScale.x * (1 - _burnPercent)) / 2, 0, -1);
    }

    private Vector3 GetIntendedLocalScale() {
        Vector3 pixelScreenSize = new Vector3(_width, _height, 1);
        Vector3 parentScale = transform.parent.lossyScale;
        // The parent scale is floored at a tiny positive value so a zero scale cannot divide by
        // zero; this needs a parent transform.
        Vector3 intendedSize = new Vector3(pixelScreenSize.x / Mathf.Max(parentScale.x,0.00001F), pixelScreenSize.y / Mathf.Max(parentScale.y, 0.000001F), 1);
        return intendedSize;
    }
}
