/*
 * Turns a press on its SimpleButton into repeated calls of a mana-hit callback with the button's
 * position. It makes one call on press, then, once held past _initialRefire, one more call every
 * _refireRate seconds. Each frame it dims the DimButton whenever the can-use delegate returns
 * false, and calls are skipped while that holds. Init must run before the first Update, which
 * invokes that delegate.
 */
using UnityEngine;

[RequireComponent(typeof(DimButton))]
public class ConsumeSoulsButton : MonoBehaviour
{
	public float _refireRate = 0.5f;
	public float _initialRefire = 0.2f;
	private float _refireTimer;
	private float _initialRefireTimer;
	private SimpleButton _button;
	private DimButton _dimButton;

	private SoulEaterVisualSpace.GenerateManaHitDelegate _callback;
	private SoulEaterVisualSpace.CanUseDelegate _canUseDelegate;

	private void Awake()
	{
		_button = GetComponent<SimpleButton>();
		_dimButton = GetComponent<DimButton>();
	}

	public void Init(SoulEaterVisualSpace.GenerateManaHitDelegate callback, SoulEaterVisualSpace.CanUseDelegate canUseDelegate)
	{
		_button._mouseDownEvent += ButtonDown;
		_button._mouseDragEvent += ButtonHeldDown;
		_button._mouseUpEvent += ButtonUp;

		_callback = callback;
		_canUseDelegate = canUseDelegate;
	}

	void Update()
	{
		if(_canUseDelegate())
		{
			_dimButton.FinishForceDim();
		}
		else
		{
			_dimButton.ForceDim();
		}
	}

	void ButtonDown()
	{
		_initialRefireTimer = _initialRefire;
		SFXAudioManager.Instance.PlayClick();
		ButtonActivated();
	}

	void ButtonHeldDown()
	{
		// With the defaults, a press fires at once. Holding spends 0.2 s here and then 0.5 s on
		// the refire timer, so the second call comes at 0.7 s and later calls every 0.5 s.
		_initialRefireTimer -= Time.deltaTime;
		if(_initialRefireTimer > 0)
		{
			return;
		}

		_refireTimer -= Time.deltaTime;
		if(_refireTimer <= 0)
		{
			ButtonActivated();
		}
	}

	void ButtonUp()
	{
		_refireTimer = 0;
	}

	void ButtonActivated()
	{
		if(_canUseDelegate())
		{
			_callback(this.transform.position);
		}
		// The refire delay restarts even when the call was skipped, so a held button retries every
		// _refireRate seconds.
		_refireTimer = _refireRate;
	}
}
