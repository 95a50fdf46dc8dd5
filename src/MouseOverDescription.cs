/*
 * Attaches one description to this object and shows it through the shared GUIButtonMouseOverHelper
 * while the mouse is over it. The description is looked up by name or passed in, then parented
 * under this object and hidden. Each Init first destroys any description already held, and
 * OnDestroy hides and destroys the one held. With an offset set, the description is shown at this
 * object's position plus the offset and placed again every frame the mouse stays over. Without an
 * offset, ShowDescription gets its default position.
 */
using UnityEngine;

// This class is responsible for showing and hiding a tag description on the bottom bar.
public class MouseOverDescription : MonoBehaviour
{
    public string _descriptionName = "none";
    public bool _onlyShowTags;
    public Vector3 _offsetPosition = Vector3.zero;
    private DescriptionDetails _myDescription;
    private bool _useOffset;

    private bool _inside;

    private void Awake()
    {
        // "none" marks that no name was set in the inspector, so such objects wait for a later
        // Init call.
        if (_descriptionName != "none")
        {
            Init(_descriptionName);
        }
        // A zero offset cannot be chosen this way; OffsetDescriptionFromMyPosition must be called
        // to use it.
        if (_offsetPosition != Vector3.zero)
        {
            OffsetDescriptionFromMyPosition(_offsetPosition);
        }
    }

    public void Init(string descriptionName)
    {
        CleanupDescription();

        _descriptionName = descriptionName;
        if (_onlyShowTags)
        {
            _myDescription = DescriptionManager.GetDescriptionWithOnlyTagsDisplaying(descriptionName);
        }
        else
        {
            _myDescription = DescriptionManager.GetDescription(descriptionName);
        }

        // A name with no description leaves _myDescription null, which makes every mouse handler
        // return early.
        if (_myDescription == null)
        {
            return;
        }

        InitDescription();
    }

    public void Init(DescriptionDetails descriptionDetails)
    {
        CleanupDescription();
        _myDescription = descriptionDetails;
        InitDescription();
    }

    private void InitDescription()
    {
        _myDescription.transform.parent = transform;
        _myDescription.Hide();
    }

    public void OnMouseEnter()
    {
        if (_myDescription == null)
        {
            return;
        }

        _inside = true;
        if (_useOffset)
        {
            GUIButtonMouseOverHelper.Instance.ShowDescription(_myDescription, transform.position + _offsetPosition);
        }
        else
        {
            GUIButtonMouseOverHelper.Instance.ShowDescription(_myDescription);
        }
    }

    public void OnMouseOver()
    {
        if (_myDescription == null)
        {
            return;
        }

        if (_useOffset)
        {
            GUIButtonMouseOverHelper.Instance.ShowDescription(_myDescription, transform.position + _offsetPosition);
        }
    }

    public void OnMouseExit()
    {
        if (_myDescription == null)
        {
            return;
        }
        _inside = false;
        // This hides whichever description the helper last showed, which is not always this one.
        GUIButtonMouseOverHelper.Instance.HandleMouseExitGameObject();
    }

    public void UpdateTag(string tag, string replacement)
    {
        if (_myDescription == null)
        {
            return;
        }
        _myDescription.ReplaceTag(tag, replacement);
    }

    public void OffsetDescriptionFromMyPosition(Vector3 position)
    {
        _offsetPosition = position;
        _useOffset = true;
    }

    public void InvertDescriptionDisplay()
    {
        if (_myDescription != null)
        {
            _myDescription.Invert();
        }
    }

    public void DisableInvert()
    {
        if (_myDescription != null)
        {
            _myDescription.DisableInvert();
        }
    }

    private void OnDestroy()
    {
        if (_myDescription != null)
        {
            _myDescription.Hide();
        }
        CleanupDescription();
    }

    private void CleanupDescription()
    {
        if (_myDescription != null)
        {
            Destroy(_myDescription.gameObject);
        }
    }
}
