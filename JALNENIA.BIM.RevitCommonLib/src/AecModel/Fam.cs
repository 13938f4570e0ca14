/*
 * Loads a family file under a chosen name, reusing a project family that already has that name.
 * Also places instances of a symbol at a reference plane's bubble end.
 */
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace AecModel.Creation
{
    /// <summary>
    /// 族的载入与放置
    /// </summary>
    public static class Fam
    {
        /// <summary>
        /// 载入族文件，并以familyName命名；同名族已在项目中时直接返回它
        /// </summary>
        public static Family LoadFamily(Document doc, string famPath, string familyName)
        {
            // Matches by exact name, so a family renamed by an earlier call is found and the file
            // is not loaded a second time.
            var family = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == familyName);
            if (family != null)
            {
                return family;
            }

            doc.LoadFamily(famPath, out family);
            // Renames the loaded family so the lookup above finds it by familyName on the next
            // call.
            family.Name = familyName;
            return family;
        }

        /// <summary>
        /// 在参照平面上放置族实例
        /// </summary>
        public static FamilyInstance NewSingleFamilyInstance(Document doc, ReferencePlane plane, FamilySymbol symbol)
        {
            // Places a non-structural instance at the plane's BubbleEnd point; doc.Create needs an
            // open transaction.
            return doc.Create.NewFamilyInstance(plane.BubbleEnd, symbol, StructuralType.NonStructural);
        }
    }
}
