public enum ModelType
{
    Normal,//普通模式0
    Special,//特殊模式1
    animator,//动画模式2
}

public enum PlayModel
{
    Singe,//单人模式0
    Double,//双人模式1
}

/// <summary>
/// Order follows viewing progress; reordering changes the numbers listed beside members.
/// </summary>
public enum SeeType// 查看类型
{
    NoSee,//没有查看0
    See,//要查看1
    Showing,//正在查看2
    Showdone,//已经查看完毕3
}
