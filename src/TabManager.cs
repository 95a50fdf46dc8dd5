using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A strip of tabs made from _tabPrefab. Tabs are laid out one after another along _tabSpacing, an
/// active tab sticks out along _activeDirection by its Offset, and the strip waits _hiddenOffset
/// away until ScootIn slides it onto the screen.
/// </summary>
public class TabManager : MonoBehaviour
{
	public Tab _tabPrefab;
	public Vector3 _tabSpacing = new Vector3(0, -30, 0);
	public Vector3 _activeDirection = new Vector3(1, 0, 0);
	public Vector3 _hiddenOffset = new Vector3(0, -100, 0);
	public float _scootTime = 0.5f;

	private List<Tab> _tabs = new List<Tab>();
	private FloatTweener _scootTweener;
	private float _hiddenAmount = 1f;

	public Tab AddTab(string label)
	{
		Tab tab = Instantiate(_tabPrefab) as Tab;
		tab.transform.parent = transform;
		tab.SetTabName(label);
		_tabs.Add(tab);
		LayoutTabs();
		return tab;
	}

	public void ScootIn()
	{
		if(_scootTweener != null)
			return;

		_scootTweener = Tweener.Tween(1f, 0f, _scootTime, TweenAlgorithms.TweenType.EaseOutQuad);
	}

	void Update()
	{
		if(_scootTweener != null && _scootTweener.IsRunning())
		{
			_scootTweener.Update();
			_hiddenAmount = _scootTweener.GetValue();
		}
		LayoutTabs();
	}

	private void LayoutTabs()
	{
		for(int i = 0; i < _tabs.Count; i++)
		{
			_tabs[i].transform.localPosition = i * _tabSpacing + _tabs[i].Offset * _activeDirection + _hiddenAmount * _hiddenOffset;
		}
	}
}
