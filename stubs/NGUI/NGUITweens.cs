// Stand-in for NGUI (an Asset Store package, not its code): tweens that move a transform over their duration
// on the unscaled clock.
using UnityEngine;

/// <summary>
/// Samples linearly and plays once. There is no delay, loop, ping-pong or finish callback, all of
/// which NGUI's UITweener offers.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    private float factor;
    private int direction = 1;

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0f : 1f;
        Sample(factor);
    }

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    void Update()
    {
        factor += direction * RealTime.deltaTime / duration;
        if (factor >= 1f || factor <= 0f)
        {
            factor = factor >= 1f ? 1f : 0f;
            enabled = false;
        }
        Sample(factor);
    }

    protected abstract void Sample(float f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.one;

    protected override void Sample(float f)
    {
        transform.localScale = Vector3.Lerp(from, to, f);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}
