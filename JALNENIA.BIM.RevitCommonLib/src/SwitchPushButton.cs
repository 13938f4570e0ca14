using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.UI;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Two-state ribbon button. The first and last child of the switch node hold the text for the
    /// two states, and m_status picks between them.
    /// </summary>
    public class SwitchPushButton
    {
        private PushButton m_pushButton;
        /// <summary> some xml entities store the currentText and logic of the pushButton </summary>
        private XElement m_contentNode1; // node 1 and 2 will switch logic
        private XElement m_contentNode2;
        private bool m_status;
        private string m_imgLocation;

        public string CurrentText { get { return m_status.LogicBranchVal(m_contentNode1, m_contentNode2).GetAttr("text"); } }
        public bool Enabled
        {
            get { return m_pushButton.Enabled; }
            set
            {
                m_pushButton.Enabled = value;
                // CurrentText is read before m_status is assigned below, so node 1 receives the
                // text for the status held before this call.
                this.m_contentNode1.SetAttributeValue("text", this.CurrentText);
                this.m_contentNode2.SetAttributeValue("text", m_contentNode2.GetAttr("text").Replace("1", "0"));
                this.m_status = value;
                // The image is only replaced when a location was given; otherwise the button keeps
                // its current image.
                if (m_imgLocation != null)
                    m_pushButton.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(m_imgLocation, "running_man.jpg")));
            }
        }

        public SwitchPushButton(PushButton pushButton, XElement switchNode, string imgLocation)
        {
            this.m_pushButton = pushButton;
            // A switch node with one child makes both fields the same node; a node with no
            // children throws InvalidOperationException.
            this.m_contentNode1 = switchNode.Elements().First();
            this.m_contentNode2 = switchNode.Elements().Last();
            m_imgLocation = imgLocation;
            // The first child must carry a "status" attribute, or this line throws.
            this.m_status = m_contentNode1.Attribute("status").Value.AsBool();
            //following will skip the Enabled setter
            this.m_pushButton.ItemText = this.CurrentText;
        }

        /// <summary>
        /// switch the content, the enabled methods should be called outside
        /// </summary>
        public void Switch()
        {
            this.m_contentNode1.SetAttributeValue("text", this.CurrentText);
            this.m_contentNode2.SetAttributeValue("text", m_contentNode2.GetAttr("text").Replace("1", "0"));
            // Node 1 gets the text for the status before the flip; ItemText, set after it, the
            // text for the new status.
            this.m_status = !m_status;
            this.m_pushButton.ItemText = this.CurrentText;
        }
    }
}
