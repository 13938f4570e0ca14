/*
 * Lists the two column placement modes: a hand-picked point or a grid intersection.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 插入柱子的方式：手动拾取点，或轴网交点
    /// </summary>
    public enum CreateMethodType
    {
        Hander_Point,
        Grid_Intersect
    }
}
