/*
 * Holds the font part of a cell style, and compares two font descriptions field by field. Two
 * instances built separately count as equal when size, name, styles and colour index all match.
 */
using System;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 字体信息：StyleInFo 的字体部分（字号、字体名、粗体、斜体、删除线、颜色索引）。
    /// </summary>
    public class FontInfo
    {
        public double FontHeight { get; set; }
        public string FontName { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsStrikeout { get; set; }
        public Int16 Color { get; set; }

        public override bool Equals(object obj)
        {
            FontInfo other = obj as FontInfo;
            // The exact type check stops a derived instance from equalling a base one. FontHeight
            // is compared exactly, so 10.0 and 10.0000001 differ.
            return other != null && GetType() == other.GetType() && FontHeight == other.FontHeight && FontName == other.FontName &&
                   IsBold == other.IsBold && IsItalic == other.IsItalic && IsStrikeout == other.IsStrikeout && Color == other.Color;
        }

        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
