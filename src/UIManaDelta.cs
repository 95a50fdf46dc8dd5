using UnityEngine;

/// <summary>
/// Shows a mana change such as "+2" or "-1" beside a mana counter, holds it for _holdTime and then
/// fades it out over _fadeTime.
/// </summary>
public class UIManaDelta : MonoBehaviour
{
	public TextMesh _text;
	public Color _gainColor = new Color(0, 0.6f, 0, 1);
	public Color _lossColor = new Color(0.8f, 0, 0, 1);
	public float _holdTime = 1f;
	public float _fadeTime = 0.5f;

	private float _holdTimer;
	private ColorTweener _fadeTweener;

	void Awake()
	{
		_text.text = string.Empty;
	}

	public void SetDelta(int delta)
	{
		_text.text = (delta > 0 ? "+" : "") + delta.ToString();
		_text.color = delta > 0 ? _gainColor : _lossColor;
		_holdTimer = _holdTime;
		_fadeTweener = null;
	}

	void Update()
	{
		if(_holdTimer > 0)
		{
			_holdTimer -= Time.deltaTime;
			if(_holdTimer <= 0)
			{
				Color clear = _text.color;
				clear.a = 0;
				_fadeTweener = Tweener.Tween(_text.color, clear, _fadeTime, TweenAlgorithms.TweenType.Linear);
			}
		}
		else if(_fadeTweener != null)
		{
			_fadeTweener.Update();
			_text.color = _fadeTweener.GetValue();
			if(!_fadeTweener.IsRunning())
			{
				_text.text = string.Empty;
				_fadeTweener = null;
			}
		}
	}
}
