/*
 * Shows one building entry: a cost text, a turns text and building art loaded by type name, tinted
 * grey while it is being built and white otherwise. Init fills the texts, replaces the placeholder
 * art, hooks up the button, clears the texts that no longer apply and sets the tint. A click plays
 * a sound and raises an event to the listeners that were registered. BeginBuilding, Built and
 * UpdateTurnsToBuild keep the entry in step as construction goes on.
 */
using UnityEngine;

public class AvailableBuildingVisuals : MonoBehaviour, IBuildingVisuals
{
    public GameObject _buildingVisuals;
    public TextMesh _costText;
    public TextMesh _timeText;

    private bool _isBuilding;

    public void Init(int goldCost, int turnsToBuild, string buildingType, bool isBuilding, bool isBuilt, string name)
    {
        SetupTextFields(goldCost, turnsToBuild);
        SetupBuildingVisuals(buildingType);
        SetupButton();
        
        _isBuilding = isBuilding;
        // A building under construction or already built no longer shows a price.
        if(_isBuilding || isBuilt)
        {
            _costText.text = string.Empty;
        }

        if(isBuilt)
        {
            _timeText.text = string.Empty;
        }

        UpdateVisualsState();

        MouseOverDescription mouseOver = gameObject.AddComponent<MouseOverDescription>();
        mouseOver.Init(name);
    }

    private void SetupTextFields(int goldCost, int turnsToBuild)
    {
        // An int added to a string gives text, so a cost of 120 shows as "120 gold".
        _costText.text = string.Empty + goldCost + " gold";
        _timeText.text = string.Empty + turnsToBuild + " turns";
    }

    private void SetupBuildingVisuals(string buildingType)
    {
        // Art is loaded from "Prefabs/BuildingArt/" plus the type name and takes the placeholder's
        // position before the placeholder is destroyed.
        GameObject visuals = Instantiate(Resources.Load("Prefabs/BuildingArt/"+buildingType)) as GameObject;
        visuals.transform.position = _buildingVisuals.transform.position;
        Destroy(_buildingVisuals);

        visuals.transform.parent = transform;
        // Later tint changes act on this loaded art, so it needs a FilledSprite component.
        _buildingVisuals = visuals;
    }

    private void SetupButton()
    {
        SimpleButton button = GetComponent<SimpleButton>();
        // Needs a SimpleButton on the same GameObject.
        button._mouseDownEvent += Clicked;
    }

    private event BuildingVisualsSpace.ButtonClickedDelegate ButtonClickedEvent;
    private void Clicked()
    {
        SFXAudioManager.Instance.PlayClick();
        // Invoking an event that has no handlers throws, so a listener must be registered through
        // RegisterToButtonClickedEvent before the first click.
        ButtonClickedEvent();
    }

    public void RegisterToButtonClickedEvent(BuildingVisualsSpace.ButtonClickedDelegate del)
    {
        ButtonClickedEvent += del;
    }

    public void BeginBuilding()
    {
        _costText.text = string.Empty;

        _isBuilding = true;
        UpdateVisualsState();
    }

    public void Built()
    {
        _isBuilding = false;
        UpdateVisualsState();
    }

    public void UpdateTurnsToBuild(int turnsToBuild)
    {
        _timeText.text = turnsToBuild + " turns";
    }

    private void UpdateVisualsState()
    {
        if(_isBuilding)
        {
            // A grey of 0.5 halves each colour channel of the art.
            _buildingVisuals.GetComponent<FilledSprite>().SetTintColor(new Color(0.5f,0.5f,0.5f));
        }
        else
        {
            _buildingVisuals.GetComponent<FilledSprite>().SetTintColor(new Color(1, 1, 1));
        }
    }
}
