using System.Collections.ObjectModel;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 族文件预览图的集合：族库窗体列表的数据源，分页控件按页筛选它的默认视图。
    /// </summary>
    public class ThumbnailCollection : ObservableCollection<RfaFile>
    {
    }
}
