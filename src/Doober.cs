/*
 * Flies this object from a start point to an end point over one second and then destroys it.
 * ActivateDoober must run before the first Update, because Update reads both tweeners.
 */
using UnityEngine;

// This class handles destroying itself onces it is done with its animation.
public class Doober : MonoBehaviour
{
    private FloatTweener _xTweener;
    private FloatTweener _yTweener;
    private const float kDooberTime = 1.0f;

    public void ActivateDoober(Vector3 startPosition, Vector3 endPosition)
    {
        // z is fixed at -50 here, and Update keeps it by copying only x and y from the tweeners.
        transform.position = new Vector3(startPosition.x, startPosition.y, -50);
        _xTweener = Tweener.Tween(startPosition.x, endPosition.x, kDooberTime, TweenAlgorithms.TweenType.EaseOutQuad);
        _yTweener = Tweener.Tween(startPosition.y, endPosition.y, kDooberTime, TweenAlgorithms.TweenType.Linear);
    }

	private void Update ()
    {
	    _xTweener.Update();
        _yTweener.Update();
        transform.position = new Vector3(_xTweener.GetValue(), _yTweener.GetValue(), transform.position.z);

        if (!_xTweener.IsRunning())
        {
            Destroy(gameObject);    
        }
	}
}
