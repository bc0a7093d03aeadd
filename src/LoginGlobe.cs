using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Talks to the rank server: uploads the player's rank and asks for the leaderboard.
/// </summary>
public class LoginGlobe : MonoBehaviour
{
    public static LoginGlobe Instance;
    /// <summary>
    /// Raised with the rank server's reply, or with string.Empty when the request fails or times out.
    /// </summary>
    public static event Action<string> OnGetRankEvent;
    // The rank server's address, set by the scene.
    public string url;
    public float timeOut = 5f;

    void Awake()
    {
        Instance = this;
    }

    public IEnumerator scoreProcess()
    {
        WWWForm form = new WWWForm();
        form.AddField("did", UserInfo.UserID);
        form.AddField("name", UserInfo.AvatarName);
        form.AddField("icon", UserInfo.AvatarHead);
        form.AddField("score", UserInfo.AvatarLV.ToString());
        WWW www = new WWW(url + "score", form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("上传分数失败：" + www.error);
        }
    }

    public IEnumerator rankProcess()
    {
        WWW www = new WWW(url + "rank");
        float timer = 0;
        while (!www.isDone && timer < timeOut)
        {
            timer += Time.unscaledDeltaTime;
            yield return null;
        }
        string data = www.isDone && string.IsNullOrEmpty(www.error) ? www.text : string.Empty;
        if (OnGetRankEvent != null)
        {
            OnGetRankEvent(data);
        }
    }
}

/// <summary>
/// The rank server's reply: the ranks, highest first.
/// </summary>
public class rankReceive
{
    public rankPack[] Ranks;
}

public class rankPack
{
    public string rank;
    public string did;
    public string name;
    public string icon;
    public string score;
}
