// 窗口ID
public enum WindowId
{
    Phase0,
    Phase1,
    Phase2,
    Phase3,
    Phase4,
    Phase5,
    Phase6,
}

// 窗口层级: Tier0 普通, Tier1 固定, Tier2 弹出
public enum WindowLayer
{
    Tier0,
    Tier1,
    Tier2,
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
    Kind0,
    Kind1,
    Kind2,
    Kind3,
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
