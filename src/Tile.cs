/*
 * Shows one map tile: a base sprite and a garnish sprite placed from grid coordinates, with
 * textures chosen by the TileCreator from type and position. A flag fades in when the tile is
 * captured. Init must run first, because placement and texture updates use the stored creator and
 * grid position. Setting BaseType or GarnishType updates the texture at once.
 */
using UnityEngine;

public class Tile : MonoBehaviour {
    private BaseType _baseType;
    private GarnishType _garnishType;
    private TileCreator _tileVisualsManager;
    private Vector2 _graphPos;
    public FilledSprite _baseSprite;
    public FilledSprite _garnishSprite;
    private FilledSprite _flagSprite;
    private bool _active;
    private ColorTweener _colorTweener = new ColorTweener();

    public BaseType BaseType
    {
        get { return _baseType; }
        set
        {
            _baseType = value;
            UpdateBaseType();
        }
    }

    public GarnishType GarnishType
    {
        get { return _garnishType; }
        set
        {
            _garnishType = value;
            UpdateGarnishType();
        }
    }

    public bool Active {
        get {
            return _active;
        }
        set {
            _active = value;
            if (_active)
            {
                Show();
            }
            else {
                Hide();
            }
        }
    }

    void Hide() {
        _baseSprite.gameObject.SetActive(false);
        _garnishSprite.gameObject.SetActive(false);
        // The flag exists only after CaptureTile, so it is checked before use.
        if (_flagSprite)
        {
            _flagSprite.gameObject.SetActive(false);
        }
    }

    void Show() {
        _baseSprite.gameObject.SetActive(true);
        // The garnish is shown only for a type other than None.
        if (_garnishType != GarnishType.None)
        {
            _garnishSprite.gameObject.SetActive(true);
        }
        if (_flagSprite) {
            _flagSprite.gameObject.SetActive(true);
        }
    }

    public void Init(TileCreator tileVisualsManager, Vector2 graphPos)
    {
        _tileVisualsManager = tileVisualsManager;
        _graphPos = graphPos;
        _baseSprite.gameObject.transform.position = Grid.GetArtGridPosition((int)graphPos.x, (int)graphPos.y);
        _garnishSprite.gameObject.transform.position = Grid.GetUpperLevelGridPosition((int)graphPos.x, (int)graphPos.y);

        // Setting Active to false runs Hide, so every tile starts hidden.
        Active = false;
        
    }

    public void UpdateTextures() {
        UpdateBaseType();
        UpdateGarnishType();
    }

    private void UpdateBaseType() {
        _baseSprite.DisplayTexture = _tileVisualsManager.GetBaseTypeTexture(_baseType, _graphPos);
    }

    private void UpdateGarnishType() {
        // The garnish is visible only when the tile is active and its type is not None. An Evented
        // garnish keeps the texture given to SetGarnishTypeToEvented.
        _garnishSprite.gameObject.SetActive(_garnishType != GarnishType.None && _active);
        if (_garnishType != GarnishType.Evented)
        {
            _garnishSprite.DisplayTexture = _tileVisualsManager.GetGarnishTypeTexture(_garnishType, _graphPos);
        }
    }

    public void SetGarnishTypeToEvented(Texture t) {
        // The field is set directly so that UpdateGarnishType does not run, and the garnish
        // visibility follows only _active.
        _garnishType = GarnishType.Evented;
        _garnishSprite.gameObject.SetActive(_active);
        // A texture that is not a Texture2D is passed on as null.
        _garnishSprite.DisplayTexture = t as Texture2D;
    }

    public void CaptureTile() {
        // The flag is parented to the tile and starts transparent. Update raises its alpha
        // linearly from 0 to 1 over one second.
        GameObject go = Instantiate(Resources.Load("Art/Flag")) as GameObject;
        go.transform.parent = this.transform;
        go.transform.position = Grid.GetFlagGridPosition((int)_graphPos.x, (int)_graphPos.y);
        _flagSprite = go.GetComponent<FilledSprite>();
        _flagSprite.SetTintColor(new Color(1,1,1,0));
        _colorTweener = Tweener.Tween(new Color(1,1,1,0), new Color(1,1,1,1), 1, TweenAlgorithms.TweenType.Linear);
    }

    public void DestroyTile() {
        _garnishSprite.SetTintColor(new Color(0.5F, 0.5F, 0.5F));
    }

    public void OpenTile() {
        _garnishSprite.SetTintColor(new Color(1, 1, 1, 0.5F));
    }

    /// <summary>
    /// Update only drives the flag fade and does nothing unless that fade is running.
    /// </summary>
    void Update() {
        if (!_colorTweener.IsRunning())
        {
            return;
        }
        _colorTweener.Update();
        _flagSprite.SetTintColor(_colorTweener.GetValue());
    }
}
