// 绘制模式, 与 UIDraw 的种类 1..9 对应
public enum Priority
{
    Level0, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9,
}
