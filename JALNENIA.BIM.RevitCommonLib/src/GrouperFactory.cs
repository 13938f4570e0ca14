using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class GrouperFactory
    {
        #region Static Functions
        public static Grouper CreateGrouper(string grouperName)
        {
            // Only the exact, case-sensitive type name matches. Any other name throws, and a null
            // name fails on the Equals call.
            if (grouperName.Equals(typeof(ElementGrouper).Name))
            {
                return new ElementGrouper();
            }
            throw new ArgumentException(grouperName + " is not supported.");
        }
        #endregion
    }
}
