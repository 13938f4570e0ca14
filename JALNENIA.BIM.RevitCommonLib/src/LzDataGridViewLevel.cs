using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
namespace JALNENIA.BIM.RevitCommonLib
{
    public class LzDataGridViewLevel : LzDataGridView
    {
        private ContextMenuStrip strip;
        /// <summary>
        /// Hides the base Strip, so this property returns the menu built by this class rather than
        /// the one built by the base handler.
        /// </summary>
        public new ContextMenuStrip Strip
        {
            get
            {
                return strip;
            }
        }
        public LzDataGridViewLevel()
        {
            MouseUp +=new MouseEventHandler(LzDataGridViewLevel_MouseUp);
        }

        private void LzDataGridViewLevel_MouseUp(object sender, MouseEventArgs e)
        {
            // When Theadmin reports read-only, no menu is built and Strip keeps its last value.
            if (Theadmin.IsReadOnly)
                return;
        
            strip = new ContextMenuStrip();

            if (e.Button == MouseButtons.Right)
            {
                BeginEdit(false);
                // Delete needs whole rows selected; selected cells alone leave it disabled.
                int iCurSelCount = this.SelectedRows.Count;

                ToolStripMenuItem miAdd = new ToolStripMenuItem();
                miAdd.Text = "添加";
                miAdd.Click += new EventHandler(LzDataGridViewLevel_AddClick);

                ToolStripMenuItem miDelete = new ToolStripMenuItem();
                miDelete.Text = "删除";
                miDelete.Click += new EventHandler(LzDataGridViewLevel_DeleteClick);
                if (iCurSelCount == 0)
                    miDelete.Enabled = false;
                else
                    miDelete.Enabled = true;

                strip.Items.AddRange(new ToolStripItem[] { miAdd, miDelete });

                Strip.Show(this, e.X, e.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        private void LzDataGridViewLevel_DeleteClick(object sender, EventArgs e)
        {
            DeleteClick();
        }

        private void LzDataGridViewLevel_AddClick(object sender, EventArgs e)
        {
            AddClick();
        }

        protected override void  AddClick()
        {
            if (Theadmin.returnCurDatatableCount() != 0 && !Theadmin.IsDtNull() && CurrentCell != null && CurrentCell.Value != null && CurrentCell.Value.ToString() != "")
            {
                // Sorting LEVEL_NUM descending puts the highest level first, so the new level
                // follows that one.
                DataRow[] rr = Theadmin.returnCurDatatable().Select(null, "LEVEL_NUM desc");
                string levelname = "0";
                string upLevelname = "0";
                if (rr != null)
                {
                    levelname = rr[0]["LEVEL_NUM"].ToString();
                }
                else return;
                // The new level is whatever config.AddleveByOne returns for the top level.
                upLevelname = config.AddleveByOne(levelname);

                Theadmin.addTableRow();
                Theadmin.SetCurRowCellValue("LEVEL_NUM", upLevelname);
                // CODE is "U" plus the level padded to three characters: "5" gives "U005", "12"
                // gives "U012".
                Theadmin.SetCurRowCellValue("CODE", "U" + upLevelname.PadLeft(3, '0'));
                Theadmin.SetCurRowCellValue("ISRESIDUE", "false");
            }
            else
            {
                // With an empty table or an empty current cell, the new row starts at level 1 and
                // gets no CODE.
                Theadmin.addTableRow();
                Theadmin.SetCurRowCellValue("LEVEL_NUM", "1");
                Theadmin.SetCurRowCellValue("ISRESIDUE", "false");
            }
        }

     

         protected override void CopyClick()
       {
       }
        protected override void CutClick()
       {
       }
       protected override void DeleteClick()
       {
        // Only the first selected row is deleted, by its grid index.
        Theadmin.deleteCurTableRow(SelectedRows[0].Index);
       }


        private bool HaveNullValue(int index)
       {
       
           foreach( DataRow dr in Theadmin.returnCurDatatable().Rows)
           {
               if(dr[index] ==null)
               {
                   Console.WriteLine("原始表【" + dr[0] + "】第" + index + "列值为空");
                   return true;
                 
               }
           }
           return false; 
       }
        private bool HaveNullValue()
        {
            foreach (DataRow dr in Theadmin.returnCurDatatable().Rows)
            {
                for (int i = 0; i < dr.ItemArray.Length; i++)
                {
                    if (dr[i].GetType() == typeof(System.DBNull))
                    {
                        Console.WriteLine("原始表【" + i + "】第" + 1 + "列值为空");
                        return true;
                    }
                }
               
            }
            return false;
        }
    }
}
