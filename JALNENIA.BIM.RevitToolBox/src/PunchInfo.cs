using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 洞口信息：中心位置、开洞方向、宽高、洞口底标高及所在标高
    /// </summary>
    public class PunchInfo
    {
        public XYZ Location { get; set; }

        /// <summary>穿过宿主的方向（墙的法向，楼板为Z向）</summary>
        public XYZ PunchDirection { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double Elevation { get; set; }

        public ElementId LevelId { get; set; }
    }
}
