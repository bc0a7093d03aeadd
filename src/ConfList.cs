using System.Collections.Generic;

/// <summary>
/// The config tables: the roles and the weapon guide.
/// </summary>
public class ConfList
{
    public ConfTable<UserInfoItem> roledata;
    public ConfTable<WeaponIntroduceItem> weaponintro;
}

public class ConfTable<T>
{
    public List<T> list;
}

/// <summary>
/// A role: its id, name, icon sprite and price in jewels.
/// </summary>
public class UserInfoItem
{
    public int id;
    public string name;
    public string icon;
    public int cost;
}

/// <summary>
/// An entry of the weapon guide.
/// </summary>
public class WeaponIntroduceItem
{
    public string iconString;
    public string weaponName;
    public string weaponIntroduce;
}
