using UnityEngine;
using System.Collections.Generic;

// This class handles the showing and hiding (and pretty much everything to do with) the tag descriptions on the bottom bar.
public class GUIButtonMouseOverHelper : MonoBehaviour
{
    #region Singleton
    private static GUIButtonMouseOverHelper _instance = null;
    public static GUIButtonMouseOverHelper Instance
    {
        get
        {
            // The first access creates a host object if none exists, so the helper never needs to
            // be placed in a scene.
            if (_instance == null)
            {
                GameObject go = new GameObject("GUIButtonMouseOverHelper");
                _instance = go.AddComponent<GUIButtonMouseOverHelper>();
            }

            return _instance;
        }
    }
    #endregion

    public class ButtonInfo
    {
        public Rect _buttonRect;
        public string _buttonName;
    }

    /// <summary>
    /// These fields are static, so the hover state is shared across instances.
    /// </summary>
    private static bool _mouseOver;
    private static string _mouseOverButtonName;
    private static GameObject _mouseOverDescription;
    private static DescriptionDetails _descriptionDetails;

    private Rect _currentRect;
    private bool _usesRect;

    public void HandleButtonMouseovers(List<ButtonInfo> buttonInfos)
    {
        foreach (var buttonInfo in buttonInfos)
        {
            // Event.current is only valid inside OnGUI, so this method must be called from OnGUI
            // code.
            if (buttonInfo._buttonRect.Contains(Event.current.mousePosition))
            {
                // Hovering over the same button again does nothing. Only the first rectangle that
                // contains the mouse is handled.
                if (_mouseOver && _mouseOverButtonName == buttonInfo._buttonName)
                {
                    return;
                }

                if (_mouseOver && _mouseOverButtonName != buttonInfo._buttonName)
                {
                    Destroy(_mouseOverDescription);
                }

                if (TurnOnDescription(buttonInfo._buttonName))
                {
                    // The hover and the rectangle are remembered only if a description prefab was
                    // found; OnGUI uses them to detect when the mouse leaves.
                    _mouseOver = true;
                    _mouseOverButtonName = buttonInfo._buttonName;
                    _currentRect = buttonInfo._buttonRect;
                    _usesRect = true;
                }
                return;
            }
            
        }
    }

    public bool TurnOnDescription(string descriptionName)
    {
        // The prefab is loaded from "Descriptions/Description" plus the name. For example, "Fire"
        // loads "Descriptions/DescriptionFire". A missing prefab makes this return false. A copy set
        // up for display is shown, and it is destroyed when the mouse leaves.
        DescriptionDetails details = DescriptionManager.GetDescription(descriptionName);
        if (details != null)
        {
            _mouseOverDescription = details.gameObject;
            ShowDescription(details);
            return true;
        }
        return false;
    }
    

    /// <summary>
    /// The default position is (0,0,0).
    /// </summary>
    public void ShowDescription(DescriptionDetails details, Vector3 atPosition = new Vector3())
    {
        // The previous description is hidden first, so at most one tracked description is visible
        // at a time. Passing null hides it and shows nothing new.
        if (_descriptionDetails != null && _descriptionDetails != details)
        {
            _descriptionDetails.Hide();
        }
        
        if (details == null)
        {
            return;
        }
        
        _descriptionDetails = details;
        _descriptionDetails.Show(atPosition);
    }

    public void HandleMouseExitGameObject()
    {
        _mouseOver = false;
        if (_descriptionDetails != null)
        {
            _descriptionDetails.Hide();
        }
    }

    private void OnGUI()
    {
        if (_mouseOver && _usesRect && !_currentRect.Contains(Event.current.mousePosition))
        {
            _mouseOver = false;
            Destroy(_mouseOverDescription);
        }
    }
}
