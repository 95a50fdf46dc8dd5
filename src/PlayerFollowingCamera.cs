using UnityEngine;

/// <summary>
/// Sits on the camera made from PrefabHolder's _playerFollowingCamera. Each frame it centres on the
/// player's object, unless a forced goal holds it elsewhere. It keeps its own z.
/// </summary>
public class PlayerFollowingCamera : MonoBehaviour
{
	private Transform _player;
	private Vector3Tweener _forcedGoalTweener;

	public void Init(GameObject player)
	{
		_player = player.transform;
	}

	/// <summary>
	/// Glides to the position over time seconds (0 jumps there) and stays until released.
	/// </summary>
	public void SetForcedGoalPosition(Vector3 position, float time)
	{
		position.z = transform.position.z;
		_forcedGoalTweener = Tweener.Tween(transform.position, position, time);
	}

	public void ReleaseForcedGoalPosition()
	{
		_forcedGoalTweener = null;
	}

	void LateUpdate()
	{
		if (_forcedGoalTweener != null)
		{
			_forcedGoalTweener.Update();
			transform.position = _forcedGoalTweener.GetValue();
		}
		else
		{
			transform.position = new Vector3(_player.position.x, _player.position.y, transform.position.z);
		}
	}
}
