// Part of the stand-in for Revit's API: ids of Revit's own commands, for PostCommand.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum PostableCommand
    {
        AlignedDimension, AngularDimension, ArcLengthDimension, DiameterDimension, LinearDimension,
        RadialDimension, Room, RoomTag, ProjectInformation, PickObjects,
    }

    public class RevitCommandId
    {
        static readonly Dictionary<string, RevitCommandId> known = new Dictionary<string, RevitCommandId>();

        RevitCommandId(string name, int id) { Name = name; Id = id; }

        public string Name { get; }
        public int Id { get; }

        /// <summary>Any name is taken; the same name always gives the same id.</summary>
        public static RevitCommandId LookupCommandId(string name)
        {
            lock (known)
            {
                RevitCommandId id;
                if (!known.TryGetValue(name, out id)) known[name] = id = new RevitCommandId(name, known.Count + 1);
                return id;
            }
        }

        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) =>
            LookupCommandId(postableCommand.ToString());
    }
}
