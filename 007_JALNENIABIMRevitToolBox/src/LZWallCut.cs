using JALNENIA.BIM.RevitToolBox.WallCut;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using JALNENIA.BIM.RevitCommonLib;
using System.Collections.Generic;

namespace JALNENIA.BIM.RevitToolBox
{
    public class LZWallCut
    {
        private UIDocument m_uiDoc;   //文档相关

        private Document m_doc;
        private string errorMessage;
        private int errorType;

        /// <summary>
        /// The setter is private, so only this class can set the message and type.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            private set
            {
                errorMessage = value;
            }
        }

        public int ErrorType
        {
            get
            {
                return errorType;
            }
            private set
            {
                errorType = value;
            }
        }

        /// <summary>
        /// uiDoc must not be null, because its Document is read here.
        /// </summary>
        public LZWallCut(UIDocument uiDoc)
        {
            this.m_uiDoc = uiDoc;
            this.m_doc = uiDoc.Document;
        }

        public bool WallCut(List<Wall> walls, int num, WallCutForm m_wallCutForm)
        {
            bool yn = true;

            return yn;
        }
    }
}
