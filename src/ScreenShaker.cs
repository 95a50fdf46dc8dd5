/*
 * Moves the object it is attached to using two independent Shaker timelines, one per axis. Each
 * timeline swings out to a random point in [-1, 1] and back a set number of times. Shake picks the
 * small or big distance and restarts both timelines, and Update applies them each frame until the
 * x timeline finishes. Instance is whichever ScreenShaker ran Awake last.
 */
using UnityEngine;

public class ScreenShaker : MonoBehaviour
{
    public int _numShakes = 5;
    public float _shakeTime = 0.1f;
    public float _bigShakeDistance = 10f;
    public float _smallShakeDistance = 5f;

    Shaker _xShaker;
    Shaker _yShaker;
    float _shakeDistance;

    static ScreenShaker _instance;
    public static ScreenShaker Instance
    {
        get
        {
            return _instance;
        }
    }

    public enum ShakeAmount
    {
        Small,
        Big
    }

    private void Awake()
    {
        _instance = this;
    }

    public void Shake(ShakeAmount shakeAmount)
    {
        if(shakeAmount == ShakeAmount.Big)
        {
            _shakeDistance = _bigShakeDistance;
        }
        else
        {
            _shakeDistance = _smallShakeDistance;
        }
        // A new call replaces any shake in progress; it does not add to it.
        _xShaker = new Shaker(_numShakes, _shakeTime);
        _yShaker = new Shaker(_numShakes, _shakeTime);
    }

    private void Update()
    {
        if(_xShaker == null || _xShaker.IsFinished())
        {
            return;
        }

        _xShaker.Update(Time.deltaTime);
        _yShaker.Update(Time.deltaTime);

        // The position is set rather than offset from a saved origin, so x and y swing around 0.
        // The last shake ends at amount 0, which leaves the object at (0, 0).
        transform.position = new Vector3(_xShaker.ShakeAmount * _shakeDistance , _yShaker.ShakeAmount * _shakeDistance, transform.position.z);
    }
}

public class Shaker
{
    float _shakeTimer;
    float _curShakeAmount;
    /// <summary>
    /// These defaults are always overwritten by the constructor.
    /// </summary>
    int _shakesRemaining = 5;
    float _shakeTime = 0.1f;
    bool _shakeOut = true;
    float _endShakeAmount = 1f;

    public Shaker(int numShakes, float shakeTime)
    {
        _shakesRemaining = numShakes;
        _shakeTime = shakeTime;
        StartShake();
    }

    public float ShakeAmount
    {
        get
        {
            return _curShakeAmount;
        }
    }

    void StartShake()
    {
        _endShakeAmount = Random.Range(-1f, 1f);
        _shakeTimer = 0;
        _curShakeAmount = 0;
        _shakeOut = true;
    }

    public void Update(float deltaTime)
    {
        if(_shakesRemaining == 0)
        {
            return;
        }

        _shakeTimer += deltaTime;
        if(_shakeOut)
        {
            // The ratio is capped at 1, so a frame that overshoots lands exactly on the target.
            _curShakeAmount = Mathf.Lerp(0f, _endShakeAmount, Mathf.Min(_shakeTimer / _shakeTime, 1f));
        }
        else
        {
            _curShakeAmount = Mathf.Lerp(_endShakeAmount, 0f, Mathf.Min(_shakeTimer / _shakeTime, 1f));
        }
        // Each shake is an out phase and a back phase, so 5 shakes of 0.1 s last about 1 s. Time
        // past _shakeTime is dropped when the timer resets.
        if(_shakeTimer >= _shakeTime)
        {
            ShakeFinished();
        }
    }

    void ShakeFinished()
    {
        if(_shakeOut)
        {
            ShakeIn();
        }
        else
        {
            StartNextShake();
        }
    }

    void ShakeIn()
    {
        _shakeTimer = 0f;
        _shakeOut = false;
    }

    void StartNextShake()
    {
        _shakesRemaining--;
        StartShake();
    }

    public bool IsFinished()
    {
        // A count of 0 at construction means the shaker is finished at once.
        return _shakesRemaining <= 0;
    }
}
