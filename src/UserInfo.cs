/*
 * Keeps the player's profile and records as keyed values in PlayerData, read and written there on
 * every property use; the class holds no state of its own. The id, name and head icon are made on
 * demand: Saved stores a generated value under its key on the first read, so later reads return
 * that same value. Owned roles live in one comma-joined string, which HasBuyList parses on every
 * read and OnBuyRole rewrites; HasBuyDict is rebuilt from that list each time. The rank, the
 * current role and the win and loss counters are plain int keys with matching setters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's profile, owned roles and one-on-one records, saved through PlayerData.
/// </summary>
public static class UserInfo
{
    public static string UserID
    {
        // The "N" format gives 32 hex digits with no hyphens.
        get { return Saved("UserID", () => System.Guid.NewGuid().ToString("N")); }
    }

    public static string AvatarName
    {
        // The upper bound of the int Range is excluded, so the suffix runs from 1000 to 9999.
        get { return Saved("AvatarName", () => "玩家" + Random.Range(1000, 10000)); }
    }

    public static string AvatarHead
    {
        get { return Saved("AvatarHead", RandomAvatarHead); }
    }

    public static string RandomAvatarHead()
    {
        // Range(1, 9) gives 1 to 8, so the names run from touxiang_1 to touxiang_8.
        return "touxiang_" + Random.Range(1, 9);
    }

    /// <summary>
    /// A saved value; the first time, one is made and saved.
    /// </summary>
    private static string Saved(string key, System.Func<string> first)
    {
        string value = PlayerData.GetString(key, string.Empty);
        // An empty saved string counts as unset, so a stored empty value is replaced by a new one
        // on the next read.
        if (value == string.Empty)
        {
            value = first();
            PlayerData.SetString(key, value);
        }
        return value;
    }

    /// <summary>
    /// The rank: tier digit then step digit, 11 (青铜1) to 53 (钻石3).
    /// </summary>
    public static int AvatarLV
    {
        // Gives 11 when nothing has been saved yet.
        get { return PlayerData.GetInt("AvatarLV", 11); }
    }

    public static void SetAvatarLV(int lv)
    {
        PlayerData.SetInt("AvatarLV", lv);
    }

    /// <summary>
    /// The owned roles' ids, saved as "1,3,7"; role 1 is owned from the start.
    /// </summary>
    public static List<int> HasBuyList
    {
        get
        {
            List<int> list = new List<int>();
            // A missing key reads as "1". A stored empty string splits into one empty piece, and
            // int.Parse throws on it.
            foreach (string id in PlayerData.GetString("HasBuyList", "1").Split(','))
            {
                list.Add(int.Parse(id));
            }
            return list;
        }
    }

    public static Dictionary<int, bool> HasBuyDict
    {
        get
        {
            Dictionary<int, bool> dict = new Dictionary<int, bool>();
            // A repeated id simply overwrites its own entry. An id that is not owned is absent
            // from the dictionary rather than mapped to false.
            foreach (int id in HasBuyList)
            {
                dict[id] = true;
            }
            return dict;
        }
    }

    /// <summary>
    /// Owns the role; true when it was not owned before.
    /// </summary>
    public static bool OnBuyRole(int id)
    {
        // This is a freshly parsed list, so adding to it changes nothing until the joined string
        // is written back.
        List<int> list = HasBuyList;
        if (list.Contains(id))
        {
            return false;
        }
        list.Add(id);
        // For example, "1,3" plus role 7 is saved as "1,3,7".
        PlayerData.SetString("HasBuyList", string.Join(",", list));
        return true;
    }

    public static int CurRoleId
    {
        // The default of 1 matches the role that HasBuyList treats as owned when nothing is saved.
        get { return PlayerData.GetInt("CurRoleId", 1); }
    }

    public static int GetCurRoleId()
    {
        return CurRoleId;
    }

    public static void SetCurRoleId(int id)
    {
        PlayerData.SetInt("CurRoleId", id);
    }

    /// <summary>
    /// The gold counters use the keys "GlodWinNum" and "GlodLoseNum". Getters and setters must keep
    /// that same spelling to reach what was saved.
    /// </summary>
    public static int GoldWinNum { get { return PlayerData.GetInt("GlodWinNum", 0); } }
    public static int JewelWinNum { get { return PlayerData.GetInt("JewelWinNum", 0); } }
    public static int AdvancedWinNum { get { return PlayerData.GetInt("AdvancedWinNum", 0); } }
    public static int GoldLoseNum { get { return PlayerData.GetInt("GlodLoseNum", 0); } }
    public static int JewelLoseNum { get { return PlayerData.GetInt("JewelLoseNum", 0); } }
    public static int AdvancedLoseNum { get { return PlayerData.GetInt("AdvancedLoseNum", 0); } }

    public static void SetGoldWinNum(int num) { PlayerData.SetInt("GlodWinNum", num); }
    public static void SetJewelWinNum(int num) { PlayerData.SetInt("JewelWinNum", num); }
    public static void SetAdvancedWinNum(int num) { PlayerData.SetInt("AdvancedWinNum", num); }
    public static void SetGoldLoseNum(int num) { PlayerData.SetInt("GlodLoseNum", num); }
    public static void SetJewelLoseNum(int num) { PlayerData.SetInt("JewelLoseNum", num); }
    public static void SetAdvancedLoseNum(int num) { PlayerData.SetInt("AdvancedLoseNum", num); }
}
