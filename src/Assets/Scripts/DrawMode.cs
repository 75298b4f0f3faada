// 绘制模式, 与 UIDraw 的种类 1..9 对应
public enum DrawMode
{
    /// <summary>
    /// The int order is part of the contract, since SetSharedDrawMode casts an int straight to this
    /// enum.
    /// </summary>
    Level0, Level1, HandDraw, SavedLines, Level4, Level5, Level6, Level7, Level8, Level9,
}
