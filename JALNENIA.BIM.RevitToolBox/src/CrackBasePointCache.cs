/*
 * A process-wide singleton that maps each Revit Document to a Transform. On first request for a
 * document it stores the identity transform, and later calls return that cached object.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 各文档项目基点的变换（缓存）
    /// </summary>
    public class CrackBasePointCache
    {
        private static readonly CrackBasePointCache s_instance = new CrackBasePointCache();
        private readonly Dictionary<Document, Transform> m_cache = new Dictionary<Document, Transform>();

        private CrackBasePointCache() { }

        public static CrackBasePointCache Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 项目基点的变换：模型中没有移动过的基点，即内部原点（恒等变换）
        /// </summary>
        public Transform GetBTCache(Document doc)
        {
            Transform transform;
            // Entries are never removed, so a document stays in the cache for the life of the
            // process.
            if (!m_cache.TryGetValue(doc, out transform))
            {
                transform = Transform.Identity;
                m_cache[doc] = transform;
            }
            return transform;
        }
    }
}
