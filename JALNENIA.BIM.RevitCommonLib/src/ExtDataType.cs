using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    public enum ExtDataType
    {
        /// <summary>
        /// None takes the value 0, so an unset ExtDataType field reads as None.
        /// </summary>
        None,
        Integer,
        Double,
        String,
        ElementId,
        Image,
        LongSID,
        CatName,
        Floor,
        FloorUp,
        FloorDown,
        Other
    }
}
