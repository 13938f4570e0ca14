namespace JALNENIA.BIM.RevitToolBox
{
    using System;
    using System.Windows.Forms;

    using AxLzAutoDxfLib;

    /// <summary>
    /// Class CreateControlDynamic.
    /// </summary>
    public class CreateControlDynamic
    {
        /// <summary>
        /// Creates the lz automatic DXF.
        /// </summary>
        /// <param name="holder">The holder.</param>
        /// <param name="formMain">The form main.</param>
        /// <param name="formType">Type of the form.</param>
        /// <param name="ocxName">Name of the ocx.</param>
        /// <param name="action">The action.</param>
        /// <param name="axLzDrawControl">The ax lz draw control.</param>
        /// <returns>System.Boolean.</returns>
        public static bool CreateLzAutoDxf(Panel holder, Form formMain, Type formType, string ocxName,
            Action<Object, EventArgs> action, out AxLzAutoDxf axLzDrawControl)
        {
            // formMain must have a private instance field named ocxName that implements
            // ISupportInitialize. That field is put into initialization through reflection.
            axLzDrawControl = new AxLzAutoDxf();
            ((System.ComponentModel.ISupportInitialize)
                (formMain).GetType().GetField(ocxName,
                System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance).GetValue(formMain)).BeginInit();
            axLzDrawControl.Enabled = true;
            ((System.ComponentModel.ISupportInitialize)
                (axLzDrawControl)).BeginInit();
            formMain.SuspendLayout();

            holder.Dock = DockStyle.Fill;
            axLzDrawControl.Dock = DockStyle.Fill;
            axLzDrawControl.Location = new System.Drawing.Point(0, 0);
            // This name is the key checked below. If the holder already has a control with this
            // name, nothing is added and the method returns false.
            axLzDrawControl.Name = ocxName;
            // The given action handles mouse-down on the new control.
            axLzDrawControl.OnMouseDown += new System.EventHandler(action);   

            ((System.ComponentModel.ISupportInitialize)
                (axLzDrawControl)).EndInit();
            if (!holder.Controls.ContainsKey(ocxName))
            {
                holder.Controls.Add(axLzDrawControl);
            }
            else
            {
                formMain.ResumeLayout(false);
                return false;
            }

            formMain.ResumeLayout(false);
            return true;
        }
    }
}
