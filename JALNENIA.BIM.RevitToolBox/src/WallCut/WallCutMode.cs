/*
 * Names three ways to cut a wall: at one point, between two points, or by selection.
 */
namespace JALNENIA.BIM.RevitToolBox.WallCut
{
    public enum WallCutMode
    {
        OnePointCutWall,
        TwoPointsCutWall,
        SelectToCutWall
    }
}
