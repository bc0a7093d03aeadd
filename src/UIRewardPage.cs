/*
 * Result page that restarts its scale tween and renumbers its rank rows on every enable;
 * restarting empties the bullet pool dictionary and loads the start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIRewardPage : MonoBehaviour
{
    public GameObject[] rankInfos;
    public GameObject rankInfoPlayer;

    public TweenScale tweens;
    public UISprite[] sprites;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnRestart()
    {
        BulletPool.dict.Clear();
        SceneManager.LoadScene("startScene");
    }

    void OnEnable()
    {
        Debug.Log("OnEnable");

        tweens.ResetToBeginning();
        tweens.PlayForward();
        this.SetRankInfo();
    }

    private void SetRankInfo()
    {
        // Rows are numbered from 1 in array order, and only the first row gets color type 0; for
        // example, three rows get sIdx 1, 2, 3 with color types 0, 1, 1. Every rankInfos entry
        // needs a RankInfo component.
        int index = 0;
        foreach (var item in this.rankInfos)
        {
            index += 1;
            RankInfo rankInfo = item.GetComponent<RankInfo>();
            rankInfo.sIdx = index;
            rankInfo.sColorType = index == 1 ? 0 : 1;
            rankInfo.SetColorType();
        }
    }

}
