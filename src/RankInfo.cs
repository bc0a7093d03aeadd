using UnityEngine;

/// <summary>
/// A row of the round ranking: shows its rank number, first place in its own colour.
/// </summary>
public class RankInfo : MonoBehaviour
{
    public int sIdx;
    public int sColorType;
    public UILabel rankLabel;
    // NGUI colour codes by colour type: 0 for first place, 1 for the others.
    public string[] colors = { "FFD700", "FFFFFF" };

    public void SetColorType()
    {
        rankLabel.text = "[" + colors[sColorType] + "]" + sIdx + "[-]";
    }
}
