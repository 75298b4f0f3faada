// 窗口ID
public enum WindowId
{
    /// <summary>
    /// None is default(WindowId): ClickReturnBtn treats an owner of None as no window to go back
    /// to.
    /// </summary>
    None,
    MessageBox,
    Home,
    Draw,
    Setup,
    Policy,
    Buff,
}

// 窗口层级: Normal 普通, Fixed 固定, PopUp 弹出
public enum WindowLayer
{
    /// <summary>
    /// Only Normal windows become the current window.
    /// </summary>
    Normal,
    Fixed,
    PopUp,
    Tier3,
    Tier4,
    Tier5,
    Tier6,
    Tier7,
    Tier8,
}

// 窗口显示/返回方式
public enum BackMode
{
    DoNothing,
    HideOther,
    NeedBack,
    NoNeedBack,
    Kind4,
    Kind5,
    Kind6,
    Kind7,
    Kind8,
}

public enum RecycleMode
{
    Choice0,
    Choice1,
    Choice2,
}

public delegate bool ConditionCheck();
