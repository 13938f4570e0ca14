using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 图元上 LZ 共享参数的 GUID。
    /// </summary>
    public static class ElementIDIO
    {
        /// <summary>子类型参数：值为子类型所在元素上的参数Id</summary>
        public static readonly Guid LZSubtypeSchema = new Guid("ab61b2c7-4778-4e80-860f-88f92d1534cb");

        /// <summary>专业分组参数：值为分组元素的Id</summary>
        public static readonly Guid LZPartySchema = new Guid("17640aa3-e8dc-405b-ae28-0701db7fcc1c");
    }
}
