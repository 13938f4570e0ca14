using Autodesk.Revit.DB;
using System;
using Systemex = System.ApplicationException;

namespace JALNENIA.BIM.RevitCommonLib.Creator
{
    /// <summary>
    /// 构件创建类
    /// </summary>
    class LzCreator
    {      
        /// <summary>
        /// This type has only a parameterless constructor and holds no state.
        /// </summary>
        public LzCreator()
        {
        } 
    }
}
