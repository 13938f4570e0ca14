/*
 * Reads the integer field "Value" that an extensible-storage schema stores on an element, using -1
 * as the answer for every missing piece.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace JALNENIA.BIMPlat.Common
{
    /// <summary>
    /// 扩展存储的读取。
    /// </summary>
    public static class ExtensibleStorageHelper
    {
        /// <summary>
        /// 读取元素上 schema 的整数字段 "Value"；schema 未注册、元素不存在或没有该数据时返回 -1。
        /// </summary>
        public static int LoadValueInt(Document doc, ElementId id, Guid schemaId)
        {
            Schema schema = Schema.Lookup(schemaId);
            Element element = doc.GetElement(id);
            // Schema.Lookup gives null when the schema is not registered in this session.
            if (schema == null || element == null)
                return -1;
            Entity entity = element.GetEntity(schema);
            // The entity is invalid when the element carries no data for this schema. A stored -1
            // cannot be told apart from these missing cases.
            return entity.IsValid() ? entity.Get<int>(schema.GetField("Value")) : -1;
        }
    }
}
