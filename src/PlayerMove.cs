using UnityEngine;

/// <summary>
/// The player's movement; accelerating spends the player's accelerate, one a second.
/// </summary>
public class PlayerMove : MonoBehaviour
{
    public bool isAccelerate;

    public void OnAccelerate()
    {
        isAccelerate = Player.Instance.AccelNum_Cur > 0;
    }

    void Update()
    {
        if (!isAccelerate)
        {
            return;
        }
        Player.Instance.AccelNum_Cur -= Time.deltaTime;
        if (Player.Instance.AccelNum_Cur <= 0)
        {
            Player.Instance.AccelNum_Cur = 0;
            isAccelerate = false;
        }
    }
}
