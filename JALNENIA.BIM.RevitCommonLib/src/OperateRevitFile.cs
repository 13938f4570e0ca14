using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    public static class OperateRevitFile
    {
        /// <summary>
        /// 根据族文件所在目录读取族，并返回指定族类型
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="builtInCategory"></param>
        /// <param name="rfaName"></param>
        /// <param name="familySymbolName"></param>
        /// <param name="IsLoadFamily">true 加载族；false 不加载族</param>
        /// <returns></returns>
        public static FamilySymbol LoadLzFamilySymbol(this Document doc, BuiltInCategory builtInCategory, string rfaName, string familySymbolName,bool IsLoadFamily)
        {
            FamilySymbol fs = null;


            if (IsLoadFamily)
            {


                // The program path is tried first, then the download path. Both are joined by
                // plain concatenation, so each must end with a separator.
                string sProgramPath = SystemRootPathUtils.RevitFilePath;
                
                string fullPath = sProgramPath + rfaName;
                if (!System.IO.File.Exists(fullPath))
                {
                    fullPath = DownloadFamilyUtils.GetRFADownloadPath() + rfaName;
                }
                if (System.IO.File.Exists(fullPath))
                {
                    MessageBox.Show(fullPath);
                    doc.LoadFamily(fullPath);
                }

            }

            // The family name must contain rfaName up to its first "." ("Tree.rfa" gives "Tree").
            // A name with no "." makes Substring throw ArgumentOutOfRangeException. The first
            // match wins.
            var family = new FilteredElementCollector(doc).OfCategory(builtInCategory)
                .ToElements().Where(q=> q.GetType().Name == "Family" && q.Name.Contains(rfaName.Substring(0,rfaName.IndexOf(".")))).FirstOrDefault();
            if (family != null)
            {
                        foreach (var FamilySymbolId in ((Family)family).GetFamilySymbolIds())
                        {
                            Element item = doc.GetElement(FamilySymbolId);
                            // The value 植物-常规 is matched against the 族与类型 parameter; any other
                            // value is matched against 植物名称.
                            if (familySymbolName != "植物-常规")
                            {
                                if (item.LookupParameter("植物名称") != null && item.LookupParameter("植物名称").AsString() == familySymbolName)
                                {
                                    return (FamilySymbol)item;
                                }
                            }
                            else
                            {
                                if (item.LookupParameter("族与类型") != null && item.LookupParameter("族与类型").AsString() == familySymbolName)
                            {
                                return (FamilySymbol)item;
                            }
                        }
                    }

                // Reached only when the family was found but none of its types matched. Here the
                // family name must equal the base name exactly. If no element has that exact name,
                // no type matches and null is returned.
                var familyNew = new FilteredElementCollector(doc).OfCategory(builtInCategory).ToElements().Where(q => q.Name == rfaName.Substring(0,rfaName.IndexOf(".")));
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                collector = collector.OfCategory(builtInCategory).WhereElementIsElementType();
                collector = collector.OfClass(typeof(FamilySymbol));
                List<FamilySymbol> list = collector.Cast<FamilySymbol>().ToList();

                    foreach (FamilySymbol item in list)
                    {
                        if (familySymbolName != "植物-常规")
                        {
                            if (item.LookupParameter("植物名称")!=null && item.FamilyName == familyNew.FirstOrDefault()?.Name && item.LookupParameter("植物名称").AsString() == familySymbolName)
                            {
                                fs = item;

                                break;
                            }
                        }
                        else
                        {
                            if (item.LookupParameter("族与类型")!= null && item.FamilyName == familyNew.FirstOrDefault()?.Name && item.LookupParameter("族与类型").AsString() == familySymbolName)
                            {
                                fs = item;

                                break;
                            }
                        }
                    }
            }
            // Returns null when no family or type matches.
            return fs;
        }
    }
}
