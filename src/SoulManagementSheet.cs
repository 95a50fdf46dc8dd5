/*
 * Shows the soul count and mana-per-soul rate, wires its two ability buttons to callbacks from
 * their visual spaces, and slides itself into view the first time a nonzero soul count arrives.
 * _numSouls keeps the last shown count so that increases can be shown as floating numbers.
 */
using UnityEngine;

public class SoulManagementSheet : MonoBehaviour {
	
	public TextMesh _soulCounter;
	public TextMesh _soulManaConversionCounter;
	
	public ConsumeSoulsButton _manaGenerationButton;
	public HealSorcererButton _healButton;
	
	public int _numSouls = 0;
	
	private bool _scooted = false;
	
	public void UpdateNumSouls(int numSouls)
	{
		if(numSouls != 0)
		{
			ScootIn();
		}
		// Only gains spawn a doober: going from 3 to 7 souls shows 4, while a drop shows nothing.
		int doobAmount = numSouls - _numSouls;
		if(doobAmount > 0)
		{
			DooberManager.Instance.CreateNumberDoober(doobAmount, new Vector3(0, 0, 0), _soulCounter.transform.position, true);
		}
		
		_soulCounter.text = numSouls.ToString();
		_numSouls = numSouls;
	}
	
	public void UpdateManaPerSoul(int manaPerSoul)
	{
		_soulManaConversionCounter.text = manaPerSoul.ToString() + " Mana";
	}
	
	public void SetupManaGenerationButton(SoulEaterVisualSpace.GenerateManaHitDelegate callback, SoulEaterVisualSpace.CanUseDelegate canUseDelegate)
	{
		_manaGenerationButton.Init( callback, canUseDelegate);
	}
	
	public void SetupHealButton(HealAbilityVisualsSpace.HealButtonHitDelegate buttonCallback, HealAbilityVisualsSpace.CanUseDelegate canUseCheck)
	{
		_healButton.Init(buttonCallback, canUseCheck);
	}
	
	public void ScootIn()
	{
		// Guard so only one MoveTo is ever added.
		if(_scooted)
			return;
		
		_scooted = true;
		MoveTo moveGameObject = gameObject.AddComponent<MoveTo>();
		moveGameObject._endPosition = new Vector3(146, -64.5f, -1f);
		moveGameObject._duration = .5f;
	}
}
