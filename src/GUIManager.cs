/*
 * Collects label and box draw requests from other scripts and draws them with immediate-mode GUI.
 * Requests added during a frame go into the current list. LateUpdate moves them into the old list,
 * which OnGUI keeps drawing until the next LateUpdate replaces it. Instance is set in Awake and is
 * null before then.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GUIManager : MonoBehaviour
{
    public class GUICallSettings
    {
        public EGuiType type;
        public Vector2  position;
        public Vector2  size;
        public Color    color;
        public String   data;
        public GUISkin  skin;

        public GUICallSettings()
        {
            type = EGuiType.eLabel;
            position = new Vector2( 0, 0 );
            size = new Vector2( 100, 100 );
            color = new Color( 1, 1, 1, 1 );
            // This placeholder text appears on screen if a caller leaves data unset.
            data = "ERROR: Data not sent for gui call setting";
            skin = null;
        }
    }
    public enum EGuiType
    {
        eLabel,
        eBox
    };

    private static GUIManager m_instance = null;
    public static GUIManager Instance
    {
        get { return m_instance; }
    }

    private List<GUICallSettings> m_currentCallSettings;
    private List<GUICallSettings> m_oldCallSettings;

    public void AddCallSettings( GUICallSettings settings )
    {
        m_currentCallSettings.Add( settings );
    }

    protected void Awake()
    {
        m_instance = this;
        m_currentCallSettings = new List<GUICallSettings>();
        m_oldCallSettings = new List<GUICallSettings>();
    }

    /// <summary>
    /// The lists are swapped rather than simply cleared. A request added in Update therefore
    /// survives into this frame's OnGUI calls, which come after LateUpdate, and is dropped at the
    /// next LateUpdate.
    /// </summary>
    protected void LateUpdate()
    {
        m_oldCallSettings.Clear();
        m_oldCallSettings.AddRange( m_currentCallSettings );
        m_currentCallSettings.Clear();
    }

    protected void OnGUI()
    {
        foreach( GUICallSettings setting in m_currentCallSettings )
        {
            DisplayCallSetting( setting );
        }
        foreach( GUICallSettings setting in m_oldCallSettings )
        {
            DisplayCallSetting( setting );
        }
    }

    private void DisplayCallSetting( GUICallSettings settings )
    {
        // apply the custom skin
        GUI.skin    = settings.skin;

        // set the color
        GUI.color   = settings.color;

        // Skin and color are set per request and never restored, so they carry over to later GUI
        // drawing in the same pass. A null skin gives Unity's default skin.
        switch( settings.type )
        {
            case EGuiType.eLabel:
                GUI.Label( new Rect( settings.position.x, settings.position.y,
                                     settings.size.x, settings.size.y ),
                                     settings.data );

                break;

            case EGuiType.eBox:
                GUI.Box(   new Rect( settings.position.x, settings.position.y,
                                     settings.size.x, settings.size.y ),
                                     settings.data );
                break;

            default:
                break;
        }
    }


}
