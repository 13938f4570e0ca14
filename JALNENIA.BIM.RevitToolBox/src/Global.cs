/*
 * Gives commands the running Revit application and active document through the add-in's singleton
 * UI application. It also gives the extensible-storage schema and field that hold a room's free
 * number as one string.
 */
using System;
using Autodesk.Revit.DB.ExtensibleStorage;
using JALNENIA.BIM.RevitCommonLib.Tool;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 全局对象：运行中的Revit应用，以及房间自由编号的扩展存储结构
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// 房间自由编号扩展存储的GUID
        /// </summary>
        private static readonly Guid SchemaRoomGuid = new Guid("5b0f7a1e-2c8d-4e93-9a64-3f1d2e7c8b90");

        /// <summary>
        /// 运行中命令的Revit应用
        /// </summary>
        public static Autodesk.Revit.ApplicationServices.Application m_app
        {
            // Read through the singleton on every access, so it always reflects the current UI
            // application.
            get { return SingletonToolForAddIn.ModExFunc.SgtUiapp.Application; }
        }

        /// <summary>
        /// 运行中命令的活动文档
        /// </summary>
        public static Autodesk.Revit.DB.Document Document
        {
            // Resolved on each access, so it follows whichever document is active at that moment.
            get { return SingletonToolForAddIn.ModExFunc.SgtUiapp.ActiveUIDocument.Document; }
        }

        /// <summary>
        /// 房间自由编号的扩展存储结构（字段FreeNumber，字符串）
        /// </summary>
        public static Schema schemaRoom
        {
            get
            {
                // Lookup returns the schema already registered under this GUID, so repeated reads
                // reuse one registration and the builder runs only when none exists yet.
                Schema schema = Schema.Lookup(SchemaRoomGuid);
                if (schema == null)
                {
                    SchemaBuilder builder = new SchemaBuilder(SchemaRoomGuid);
                    builder.SetReadAccessLevel(AccessLevel.Public);
                    builder.SetWriteAccessLevel(AccessLevel.Public);
                    builder.SetSchemaName("FreeNumberRoom");
                    // The field name must match the one fieldRoom asks for.
                    builder.AddSimpleField("FreeNumber", typeof(string));
                    schema = builder.Finish();
                }
                return schema;
            }
        }

        /// <summary>
        /// 房间自由编号字段
        /// </summary>
        public static Field fieldRoom
        {
            // Each read goes through schemaRoom again, so the schema is created on first use if
            // needed.
            get { return schemaRoom.GetField("FreeNumber"); }
        }
    }
}
