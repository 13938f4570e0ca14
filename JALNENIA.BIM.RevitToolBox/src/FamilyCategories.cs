/*
 * Loads a list of category paths from a text file and finds the paths that contain a keyword.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALNENIA.BIM.Common
{
    /// <summary>
    /// 族类别表：每行一个类别路径（如 建筑\门\单扇门），按类别或型号检索族库时用
    /// </summary>
    public class FamilyCategories
    {
        private readonly List<string> categories;

        /// <summary>
        /// 读入类别文件（小写）；文件不存在时表为空
        /// </summary>
        public FamilyCategories(string file)
        {
            // Lines are trimmed, lowercased and stripped of blanks, so " Door " is stored as
            // "door".
            categories = File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Trim().ToLower()).Where(l => l.Length > 0).ToList()
                : new List<string>();
        }

        /// <summary>
        /// 含有关键字（小写）的类别路径
        /// </summary>
        public HashSet<string> Select(string key)
        {
            // Matching is case-sensitive on the key, so pass it in lowercase. An empty key matches
            // every path, and duplicate lines collapse into one entry.
            return new HashSet<string>(categories.Where(c => c.Contains(key)));
        }
    }
}
