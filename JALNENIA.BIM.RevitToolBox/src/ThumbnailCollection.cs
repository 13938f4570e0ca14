/*
 * A linked list of preview items, one for each .rfa file directly in a folder, sorted by full
 * path. Its helpers return pages of those items.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 一个族文件夹中族文件的预览项（按文件名排序），分页控件按页取出
    /// </summary>
    public class ThumbnailCollection : LinkedList<Thumbnail>
    {
        public ThumbnailCollection(RfaFolder folder)
            : base(Directory.GetFiles(folder.FullPath, "*.rfa").OrderBy(f => f).Select(f => new Thumbnail(f)))
        {
        }

        /// <summary>
        /// 截至第max项的一页（count项）；末页不足count项
        /// </summary>
        public IEnumerable<Thumbnail> Find(int max, int count)
        {
            // For example, max 20 and count 10 give items 11 to 20. Skipping past the end gives an
            // empty result.
            return this.Skip(max - count).Take(count);
        }

        /// <summary>
        /// 末页：最后一个整页之后的各项
        /// </summary>
        public IEnumerable<Thumbnail> FindLast(int count)
        {
            // For example, 25 items with count 10 skip 20 and return 21 to 25, while 20 items skip
            // 10 and return 11 to 20.
            return this.Skip(this.Count == 0 ? 0 : (this.Count - 1) / count * count);
        }
    }
}
