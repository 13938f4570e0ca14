using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public class LzCutline
    {
        /// <summary>
        /// Values are set explicitly, so reordering the members keeps each one's number.
        /// </summary>
        public enum LayWay
        {
            Horizontal = 0,
            Vertical = 1
        }

        public class AppendInfoModule
        {
            public IList<string> Infos { get; set; }

            public LzCutline.LayWay LayWay { get; set; }

            public int MaxNum { get; set; }
        }

        public class PatternModule
        {
            /// <summary>
            /// Fully qualified because Autodesk.Revit.DB also defines a Color type. Each tuple
            /// pairs a swatch colour with its label text.
            /// </summary>
            public IList<System.Tuple<System.Drawing.Color, string>> Datas { get; set; }

            public int Length { get; set; }

            public int Width { get; set; }

            public LzCutline.LayWay LayWay { get; set; }

            public int MaxNum { get; set; }
        }

        private readonly Document _doc;
        private readonly XYZ _location;
        private readonly TextNoteType _tnt;
        private readonly double _spaceValue;
        private double _x;
        private double _y;
        private readonly double _offset;
        private readonly double _lineWidth;
    }
}
