/*
 * Heal button that dims itself every frame while the can-use check fails. On a mouse-down it plays
 * the heal sound and runs the callback, but only if the check passes. Init must be called before
 * the first Update, because Update calls the check delegate.
 */
using UnityEngine;

[RequireComponent(typeof(DimButton))]
public class HealSorcererButton : MonoBehaviour
{
    private SimpleButton _button;
    private DimButton _dimButton;
    private HealAbilityVisualsSpace.HealButtonHitDelegate _callback;
    private HealAbilityVisualsSpace.CanUseDelegate _canUseCheck;

    private void Awake()
    {
        _button = GetComponent<SimpleButton>();
        _dimButton = GetComponent<DimButton>();
    }

	public void Init(HealAbilityVisualsSpace.HealButtonHitDelegate buttonCallback, HealAbilityVisualsSpace.CanUseDelegate canUseCheck)
    {
        _callback = buttonCallback;
        _canUseCheck = canUseCheck;
        _button._mouseDownEvent += ButtonActivated;
    }
	
    private void Update()
    {
        if (_canUseCheck())
        {
            _dimButton.FinishForceDim();
        }
        else
        {
            _dimButton.ForceDim();
        }
    }

    private void ButtonActivated()
    {
        if (_canUseCheck())
        {
            SFXAudioManager.Instance.Play("Heal");
            _callback();
        }
    }

	
}
