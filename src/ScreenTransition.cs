/*
 * Moves configured objects to target positions. Activate starts a tween for each entry from its
 * object's current position, and Update lets each entry wait out its own delay before moving.
 */
using UnityEngine;

public class ScreenTransition : MonoBehaviour {
    [System.Serializable]
    public class ScreensToTransition {
        public GameObject _toMove;
        public Vector3 _toMoveTo;
        public float _transitionTime = 1.0F;
        public TweenAlgorithms.TweenType _tweenType;
        public float _delay;
        private float _delayTimer;
        private Vector3Tweener _tweener;
        
        public void Activate() {
            _delayTimer = 0F;
            // The start point is read here at Activate, so the delay only holds the object back
            // and does not change where the tween starts.
            _tweener = Tweener.Tween(_toMove.transform.position, _toMoveTo, _transitionTime, _tweenType);
        }

        public void Update() {
            // Activate resets the delay timer. Before the first Activate, _tweener is null, and
            // the null check below then skips the movement.
            if (_delayTimer < _delay)
            {
                _delayTimer += Time.deltaTime;
            }
            else {
                if (_tweener != null && _tweener.IsRunning())
                {
                    _tweener.Update();
                    _toMove.transform.position = _tweener.GetValue();
                }
            }
           
        }
    }

    public ScreensToTransition[] _screensToTransition;

    [Signal]
    public void Activate() {
        foreach (ScreensToTransition screen in _screensToTransition) {
            screen.Activate();
        }
    }

    public void Update() {
        foreach (ScreensToTransition screen in _screensToTransition)
        {
            screen.Update();
        }
    }
}
