/*
 * End-of-round or revive dialog. Each enable replays the tween, fills the labels from Player's
 * kills, deaths, score and rank, and adds a coin reward chosen by score tier, with higher tiers
 * once the online match is finished. The button handlers either return to the start scene after
 * emptying the bullet pool dictionary, or revive through Player.OnRestart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UISavemePage : MonoBehaviour
{
    public UILabel label_top;
    public UILabel label_mid0;
    public UILabel label_mid1;
    public UILabel label_mid2;
    public TweenScale tweens;
    [SerializeField]
    UILabel btnLabel;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        int rewardNum = 0;
        Debug.Log("OnEnable");
        tweens.ResetToBeginning();
        tweens.PlayForward();
        // isOnlineFinish chooses between the final summary with a confirm button and the revive
        // prompt; each branch sets rewardNum and label_mid2 to the same figure.
        if (Player.Instance.isOnlineFinish)
        {
            label_top.text = "本局结束";
            label_mid0.text = "最终战绩：" + "击败：" + Player.Instance.killNum + "     被击败：" + Player.Instance.bekillNum;
            // The [RRGGBB] and [-] tags are NGUI color markup around the score.
            label_mid1.text = "最终得分：[FF33CC]" + Player.Instance.Score + "[-]" + "    第" + Player.Instance.rankNum + "名";
            // Below 1000 gives 5, below 2000 gives 8 and anything higher gives 10, so a score of
            // 1500 gives 8; the revive branch uses 3, 5 and 7 for the same ranges.
            if (Player.Instance.Score < 1000)
            {
                label_mid2.text = "+5";
                rewardNum = 5;
            }
            else if (Player.Instance.Score < 2000)
            {
                rewardNum = 8;
                label_mid2.text = "+8";
            }
            else
            {
                rewardNum = 10;
                label_mid2.text = "+10";
            }
            btnLabel.text = "确定";
        }
        else
        {
            label_top.text = "复活再战，决战到天亮！";
            label_mid0.text = "目前战绩：" + "击败：" + Player.Instance.killNum + "     被击败：" + Player.Instance.bekillNum;
            label_mid1.text = "目前得分：[FF1493]" + Player.Instance.Score + "[-]" + "    第" + Player.Instance.rankNum + "名";
            if (Player.Instance.Score < 1000)
            {
                rewardNum = 3;
                label_mid2.text = "+3";
            }
            else if (Player.Instance.Score < 2000)
            {
                rewardNum = 5;
                label_mid2.text = "+5";
            }
            else
            {
                rewardNum = 7;
                label_mid2.text = "+7";
            }
            btnLabel.text = "复活";
        }
        // Coins are added on every enable, whichever branch ran.
        GoldMgr.Instance.AddCoins(rewardNum);
    }

    public void Exit()
    {
        BulletPool.dict.Clear();
        SceneManager.LoadScene("startScene");
    }
    /// <summary>
    /// One button both ends the session when the match is over and revives otherwise, matching the
    /// label set in OnEnable.
    /// </summary>
    public void SaveMe()
    {
        if (Player.Instance.isOnlineFinish)
        {
            BulletPool.dict.Clear();
            SceneManager.LoadScene("startScene");
        }
        else
        {
            Player.Instance.OnRestart();
        }
    }

    public void OnlineFinishSureClick()
    {
        BulletPool.dict.Clear();
        SceneManager.LoadScene("startScene");
    }
}
