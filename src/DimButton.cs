/*
 * Tints a button image according to mouse state: 90% while idle or after the pointer leaves, 50%
 * while pressed or force-dimmed, and full colour once hovered. ForceDim overrides the other states
 * until FinishForceDim.
 */
using UnityEngine;

[RequireComponent(typeof(SimpleButton))]
public class DimButton : MonoBehaviour {
	private SimpleButton _button;

	public GameObject _buttonImage;

	private bool _isDim;
	private bool _isForcedDim;
	private bool _isModerateDim = true;

	public Color _baseColor = new Color(1, 1, 1, 1);

	void Start()
	{
		_button = GetComponent<SimpleButton>();
		_button._mouseDownEvent += Dim;
		_button._mouseEnterEvent += Brighten;
		_button._mouseUpEvent += Brighten;
		_button._mouseExitEvent += ModerateDim;
		ModerateDim();
	}

	void ModerateDim()
	{
		_isModerateDim = true;
		UpdateColor();
	}

	void Dim()
	{
		_isDim = true;
		UpdateColor();
	}

	void Brighten()
	{
		// Each call clears only one flag, pressed first. If the button is pressed while moderately
		// dimmed without an enter event, mouse up returns it to 90% rather than full.
		if(_isDim)
		{
			_isDim = false;
		}
		else if(_isModerateDim)
		{
			_isModerateDim = false;
		}
		UpdateColor();
	}

	void UpdateColor()
	{
		if(_isDim || _isForcedDim)
		{
			// Multiplying by grey scales the RGB channels and keeps _baseColor's alpha.
			_buttonImage.renderer.material.color = _baseColor * new Color(.5f, .5f, .5f, 1);
		}
		else if(_isModerateDim)
		{
			_buttonImage.renderer.material.color = _baseColor * new Color(.9f, .9f, .9f, 1);
		}
		else
		{
			_buttonImage.renderer.material.color = _baseColor * new Color(1, 1, 1, 1);
		}
	}

	public void ForceDim()
	{
		_isForcedDim = true;
		UpdateColor();
	}

	public void FinishForceDim()
	{
		_isForcedDim = false;
		UpdateColor();
	}
}
