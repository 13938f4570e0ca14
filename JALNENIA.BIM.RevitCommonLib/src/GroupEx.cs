/*
 * Pulls one element out of every group that contains it. Each such group is ungrouped, and its
 * remaining members, if any, are grouped again as a new group. This changes the model, so it needs
 * an open transaction.
 */
using System.Linq;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class GroupEx
    {
        /// <summary>
        /// 把构件从它所在的所有组中移出，组的其余成员重新成组
        /// </summary>
        public static void RemoveAllGroup(Element element)
        {
            var doc = element.Document;
            var groups = new FilteredElementCollector(doc).OfClass(typeof(Group)).Cast<Group>()
                .Where(g => g.GetMemberIds().Contains(element.Id)).ToList();
            foreach (var group in groups)
            {
                var others = group.UngroupMembers().Where(id => id != element.Id).ToList();
                // A group whose only member was this element is simply dissolved.
                if (others.Count > 0)
                {
                    doc.Create.NewGroup(others);
                }
            }
        }
    }
}
