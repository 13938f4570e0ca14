/*
 * Collapses and expands a band of a form's controls. Controls whose Top falls inside the band are
 * shifted by the band's size, together with every control below the band, and the form shrinks or
 * grows by the same amount. The constructor sorts the controls into the two sets once, and the
 * Expanded setter then moves both sets and resizes the form. Toggle only flips Expanded. Setting
 * Expanded to its current value does nothing, so the moves never stack.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace JALNENIA.BIM.RevitToolBox
{
    public class ShrinkHelper
    {
        List<Control> _additionalControl = new List<Control>();
        public List<Control> AdditionalControl
        {
            get { return _additionalControl; }
            set { _additionalControl = value; }
        }
        public enum ShrinkDir
        { V, H }
        /// <summary>
        /// Band size in pixels, taken from shrinkAreaTo minus shrinkAreaFrom: a band from 100 to
        /// 250 gives 150.
        /// </summary>
        int shrinkArea;
        bool isVertical;
        bool expanded;
        Form form;
        HashSet<Control> shrinkAreaControls = new HashSet<Control>();
        HashSet<Control> belowShrinkAreaControls = new HashSet<Control>();
        /// <summary>
        /// Controls are sorted once by their initial Top: those inside [from, to) collapse, and
        /// those below shift up. The form is laid out expanded, so the constructor records that
        /// state without moving controls.
        /// </summary>
        public ShrinkHelper(Form form, int shrinkAreaFrom, int shrinkAreaTo, ShrinkDir dir)
        {
            this.shrinkArea = shrinkAreaTo - shrinkAreaFrom;
            FillChild(form, shrinkAreaFrom, shrinkAreaTo);
            this.form = form;
            isVertical = dir == ShrinkDir.V;
            expanded = true;
            // Because expanded is true here, this turns tab stops off for the band's controls and
            // on for the controls below the band.
            shrinkAreaControls.ToList().ForEach(c => c.TabStop = !expanded);
            belowShrinkAreaControls.ToList().ForEach(c => c.TabStop = true);
        }
        public void Toggle()
        {
            Expanded = !Expanded;
        }
        public bool Expanded
        {
            get
            {
                return expanded;
            }
            set
            {
                if (expanded == value) return;
                expanded = value;
                IEnumerable<Control> shrinkControls = shrinkAreaControls.Concat(belowShrinkAreaControls);
                //展开同时移动到正常位置
                if (expanded)
                {
                    form.MaximizeBox = true;
                    shrinkControls.ToList().ForEach(c =>
                    {
                        if (isVertical)
                            c.Top += shrinkArea;
                        else
                            c.Left += shrinkArea;
                    });
                    // The shared move places below-area controls as well.
                    form.FormBorderStyle = FormBorderStyle.Sizable;
                    if (isVertical)
                        form.Height += shrinkArea;
                    else
                        form.Width += shrinkArea;
                }
                else
                {
                    form.MaximizeBox = false;
                    // With a 150-pixel band, collapsing moves a control at Top 300 to 150 and
                    // lowers the form's height by 150. Expanding adds the same amounts back.
                    shrinkControls.ToList().ForEach(c =>
                    {
                        if (isVertical)
                            c.Top -= shrinkArea;
                        else
                            c.Left -= shrinkArea;
                    });
                    // FixedDialog stops the user from resizing the collapsed form; expanding
                    // restores Sizable and the maximize box.
                    form.FormBorderStyle = FormBorderStyle.FixedDialog;
                    if (isVertical)
                        form.Height -= shrinkArea;
                    else
                        form.Width -= shrinkArea;
                } 
            }
        }
        void FillChild(Control father, int shrinkAreaFrom, int shrinkAreaTo)
        {
            foreach (Control c in father.Controls)
            {
                // Tops are relative to each parent, yet nested children are checked against the
                // same range.
                if (c.Top >= shrinkAreaFrom && c.Top < shrinkAreaTo)
                    shrinkAreaControls.Add(c);
                else if (c.Top >= shrinkAreaTo)
                    belowShrinkAreaControls.Add(c);
                // A control placed in either set is not searched further, because its children
                // move with it. Containers above the band are searched instead.
                if (!shrinkAreaControls.Contains(c) && !belowShrinkAreaControls.Contains(c))
                    FillChild(c, shrinkAreaFrom, shrinkAreaTo);
            }
        }
    }
}
