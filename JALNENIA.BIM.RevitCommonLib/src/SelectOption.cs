using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Copies of this struct share the List and the DWGImportOptions object, while flags, paths and
    /// counts are copied.
    /// </summary>
    public struct SelectOption
    {
        public bool m_bselectFile;
        public List<string> m_selectFiles;
        public string m_strFamilyTemplateFile;
        public string m_strFamilyDeskFolder;
        public DWGImportOptions m_dwgImportOption;
        public int m_nTotalFilesCount;
        public int m_nSuccessFilesCount;
    }
}
