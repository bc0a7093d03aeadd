using UnityEngine;

/// <summary>
/// A reel: while CanScrollView it scrolls its list round, then stops by itself at the end, where the
/// final item stands.
/// </summary>
public class ScrollViewAutoRun : MonoBehaviour
{
    public float timer;
    public float timer_all;
    public bool CanScrollView;
    public UIScrollView uiscrollview;
    public float speed;
    public float runTime = 2f;

    void Update()
    {
        if (!CanScrollView)
        {
            return;
        }
        timer_all += Time.deltaTime;
        timer = (timer + speed * Time.deltaTime) % 1f;
        if (timer_all >= runTime)
        {
            CanScrollView = false;
            timer = 1f;
        }
        if (uiscrollview)
        {
            uiscrollview.SetDragAmount(0, timer, false);
        }
    }
}
