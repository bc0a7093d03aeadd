/// <summary>
/// The kind of a battle scene: the plain brawl or the one-on-one duel.
/// </summary>
public enum SceneIDType
{
    Normal,
    OneVOne,
}

/// <summary>
/// The stake of a one-on-one duel.
/// </summary>
public enum OneVOneType
{
    None,
    PrimaryGold,
    AdvanceGold,
    PrimaryJewel,
    AdvanceJewel,
}

/// <summary>
/// The guns, 0 to 10; a model carries one of each and shows one.
/// </summary>
public enum KPIFGun
{
    shouqiang,
    chongfengqiang,
    buqiang,
    sandanqiang,
    jujiqiang,
    jiqiang,
    huojiantong,
    penhuoqi,
    jiguangqiang,
    liudanpao,
    dianjuqiang,
}

/// <summary>
/// The store's tabs: three numbered from 1, and the skin tab.
/// </summary>
public enum StoreTag
{
    shangdian = 1,
    beibao = 2,
    daoju = 3,
    pifu = 4,
}

/// <summary>
/// The steps of the training, in order.
/// </summary>
public enum TrainType
{
    None,
    Move1,
    Move2,
    Move3,
    Shoot1,
    Shoot2,
    BulletUI,
    EatBullet,
    AI,
    Blood,
    AI3,
    Accelerate,
    LeaveAway,
    Energy,
    Lvup,
    Award,
    Finish,
}

/// <summary>
/// The kinds of item that can be given to the player.
/// </summary>
public enum ItemType
{
    Role,
}
