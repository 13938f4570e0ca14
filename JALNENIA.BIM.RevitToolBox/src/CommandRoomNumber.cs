namespace JALNENIA.BIM.RevitToolBox
{
    using System.Collections.Generic;
    using System.Linq;

    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;    
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.UI;

    using JALNENIA.BIM.RevitCommonLib;

    /// <summary>
    /// Renumbers rooms whose name equals "Name", ignoring case, in order of their center. Rooms
    /// with the lowest Y come first, and ties on Y are ordered by lowest X.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CommandRoomNumber : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;

            bool caseSensitive = false;

            FilteredElementCollector rooms
              = new FilteredElementCollector(doc)
                .OfClass(typeof(SpatialElement));

            // Holds centers only for rooms with nonzero area. The sort below orders only the
            // rooms held here, looking each up by its integer id.
            Dictionary<int, XYZ> pointMap = new Dictionary<int, XYZ>(rooms.Count());

            foreach (Autodesk.Revit.DB.Architecture.Room r in rooms
              .OfType<Autodesk.Revit.DB.Architecture.Room>()
              .Where<Autodesk.Revit.DB.Architecture.Room>(p =>
                null != p && null != p.Area && 0 != p.Area))
            {
                pointMap.Add(r.Id.IntegerValue, r.GetCenter());
            }


            string ruleString = "Name";//房间名称
            double refRadian = 0.0;

            FilterRule rule = ParameterFilterRuleFactory
              .CreateEqualsRule(new ElementId(                
                BuiltInParameter.ROOM_NAME),
                  ruleString, caseSensitive);

            ElementParameterFilter filter = new ElementParameterFilter(
              rule);

            var orderedRooms = rooms
              .WherePasses(filter)
              .Where<Element>(e => e is
                Autodesk.Revit.DB.Architecture.Room && pointMap.ContainsKey(e.Id.IntegerValue))
              .Cast<Autodesk.Revit.DB.Architecture.Room>()
              .OrderBy(r => pointMap[r.Id.IntegerValue].Y)
              .ThenBy(r => pointMap[r.Id.IntegerValue].X);

            int seedNumMin = 1;
            string seedNumMinStr = "No";
            Transaction trans = new Transaction(doc, "房间编号");
            trans.Start();
            foreach (Autodesk.Revit.DB.Architecture.Room r in orderedRooms)
            {
                // The padding width is the length of the room's current number. For "101" (3
                // characters) and counter 7, the format is "{0:D3}" and the new number is
                // "No-007".
                int p = r.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString().Length;
                if (seedNumMinStr != string.Format(string.Format("{{0:D{0}}}", p), seedNumMin))
                {
                    r.get_Parameter(BuiltInParameter.ROOM_NUMBER).Set(string.Format("{0}-{1}", seedNumMinStr
                        , string.Format(string.Format("{{0:D{0}}}", p), seedNumMin)));
                }
                // The counter advances once for every ordered room.
                seedNumMin++;
            }
            trans.Commit();
          return Result.Succeeded;
        }
    }
}
