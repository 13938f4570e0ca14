using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Every object lives once in m_items, and its Selected flag alone decides whether it shows in
    /// the left (available) or right (chosen) list. Every change rebuilds both lists from that
    /// flag.
    /// </summary>
    [System.ComponentModel.DefaultEvent("ItemAddedOrRemoved")]
    public class SelectedListBox : UserControl
    {
        //--Fields--
        private IList<Item> m_items;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox lstLeft;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnAddAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ListBox lstRight;
        private System.Windows.Forms.Panel pnlButtons;

        //--Public Methods--
        public SelectedListBox()
        {
            InitializeComponent();

            m_items = new List<Item>();

            // ButtonWidth sets the button widths only here. A later change resizes the button
            // panel on the next size change but not the buttons.
            ButtonWidth = 66;

            ButtonVertialDistance = 70;
            btnAdd.Width = ButtonWidth;
            btnAddAll.Width = ButtonWidth;
            btnRemove.Width = ButtonWidth;

            Size = new System.Drawing.Size(450, 200);
        }

        //--Properties--
        [System.ComponentModel.DefaultValue(66)]
        public int ButtonWidth { get; set; }

        [System.ComponentModel.DefaultValue(70)]
        public int ButtonVertialDistance { get; set; }

        public IList<object> DataObjects
        {
            // Returns a new list on each call, so changing it does not change the control.
            get { return m_items.Select(i => i.Object).ToList(); }
            set
            {
                // Replacing the data resets every object to unselected. An empty list leaves both
                // lists empty.
                if (value == null)
                    throw new ArgumentNullException();

                m_items.Clear();

                foreach (var obj in value)
                    m_items.Add(new Item(obj, false));

                BindDatasToList();
            }
        }

        public IList<object> SelectedItems
        {
            get { return m_items.Where(i => i.Selected).Select(i => i.Object).ToList(); }
        }

        /// <summary>
        /// A null predicate moves nothing, but the lists are still rebuilt.
        /// </summary>
        public void AddWhere(Predicate<object> predicate)
        {
            var moved = new List<object>();
            if (predicate != null)
                foreach (var i in m_items.Where(item => !item.Selected && predicate(item.Object)))
                {
                    i.Selected = true;
                    moved.Add(i.Object);
                }

            BindDatasToList();

            if (moved.Count > 0)
                OnItemAddedOrRemoved(new ItemAddedOrRemovedEventArgs(moved, true));
        }

        public void RemoveWhere(Predicate<object> predicate)
        {
            var moved = new List<object>();
            if (predicate != null)
                foreach (var i in m_items.Where(item => item.Selected && predicate(item.Object)))
                {
                    i.Selected = false;
                    moved.Add(i.Object);
                }

            BindDatasToList();

            if (moved.Count > 0)
                OnItemAddedOrRemoved(new ItemAddedOrRemovedEventArgs(moved, false));
        }

        public void ClearItems()
        {
            // Both lists are cleared directly, since a rebind would produce nothing when no items
            // remain.
            m_items.Clear();
            lstLeft.Items.Clear();
            lstRight.Items.Clear();
        }

        public void ClearSelectedItems()
        {
            foreach (var i in m_items.Where(item => item.Selected))
                i.Selected = false;

            BindDatasToList();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            pnlButtons.Width = ButtonWidth;
            btnAdd.Left = 0;
            // With the default 70-pixel gap and a 180-pixel panel, the buttons land at 32 (">", 90
            // - 35 - 23), 55 ("<", 90 - 35) and 125 (">>", 90 + 35), which matches the designer
            // layout.
            btnAdd.Top = pnlButtons.Height / 2 - (ButtonVertialDistance / 2) - btnAdd.Height;

            btnAddAll.Left = 0;
            btnAddAll.Top = pnlButtons.Height / 2 + (ButtonVertialDistance / 2);

            btnRemove.Left = 0;
            btnRemove.Top = pnlButtons.Height / 2 - (ButtonVertialDistance / 2);
        }

        protected virtual void OnItemAddedOrRemoved(ItemAddedOrRemovedEventArgs e)
        {
            if (ItemAddedOrRemoved != null)
                ItemAddedOrRemoved(this, e);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Move all of the left ListBox's selected items to the right.
            var selStrs = lstLeft.SelectedItems.OfType<Item>().Select(i => i.ToString()).ToList();

            // Items are matched by display text, so every unselected object whose text equals a
            // highlighted entry moves, including look-alikes that were not highlighted. The second
            // Item argument does not change the text.
            AddWhere(item => selStrs.Contains(new Item(item, false).ToString()));
        }

        private void btnAddAll_Click(object sender, EventArgs e)
        {
            // Move all of the left ListBox's items to the right.
            AddWhere(item => true);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Move all of the right ListBox's selected items to the left.
            var selStrs = lstRight.SelectedItems.OfType<Item>().Select(i => i.ToString()).ToList();

            // Matching is by text here too: every selected object sharing a highlighted entry's
            // text moves back.
            RemoveWhere(item => selStrs.Contains(new Item(item, true).ToString()));
        }

        private void lstLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnAdd.Enabled = lstLeft.SelectedItems.Count > 0;
            // Clearing the other list keeps a highlight in only one list at a time, so ">" and "<"
            // never act on both lists at once.
            lstRight.ClearSelected();
        }

        private void lstRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemove.Enabled = lstRight.SelectedItems.Count > 0;
            lstLeft.ClearSelected();
        }

        //--Private Methods--
        private void BindDatasToList(Nullable<bool> flag = null)
        {
            lstLeft.Items.Clear();
            lstLeft.Items.AddRange((from i in m_items where !i.Selected select i).ToArray());

            lstRight.Items.Clear();
            lstRight.Items.AddRange((from i in m_items where i.Selected select i).ToArray());
        }

        //--Item class--
        private class Item
        {
            //--Fields--
            private object _obj;
            private bool _selected;
            private bool _flag;

            //--Public Methods--
            public Item(object obj, bool selected)
            {
                Object = obj;
                Selected = selected;
            }

            //--Properties--

            public object Object
            {
                get { return _obj; }
                set { _obj = value; }
            }

            public bool Selected
            {
                get { return _selected; }
                set { _selected = value; }
            }

            public bool Flag
            {
                get { return _flag; }
                set { _flag = value; }
            }

            //--Object Overrides--

            public override string ToString()
            {
                // This controls how the item is represented in the ListBox.
                if (Object is Level)
                {
                    // Elevation keeps four decimals, e.g. 3.5 is shown as "3.5000".
                    return string.Format("{0}; Elevation: {1}", ((Level)Object).Name, ((Level)Object).Elevation.ToString("#0.0000"));
                }

                else if (Object is Family)
                {
                    // Throws when the family has no valid types, because First() needs at least
                    // one. The type count is shown only when the first type has no type image;
                    // otherwise 0 is shown.
                    return string.Format("{0} : {1} (Type Count: {2})", ((Family)Object).FamilyCategory.Name, ((Family)Object).Name, ((Family)Object).Document.GetElement(((Family)Object).GetValidTypes().First()).get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_IMAGE).AsElementId() == ElementId.InvalidElementId ? ((Family)Object).GetValidTypes().Count : 0);
                }

                else if (Object is FamilyType || Object is FamilySymbol)
                {
                    return string.Format("{0}", Object is FamilyType ? ((FamilyType)Object).Name : ((FamilySymbol)Object).Name);
                }

                else if (Object is Element)
                {
                    var ele = Object as Element;
                    if (ele == null)
                        return null;
                    return ele.Name;
                }
                else
                    return Object.ToString();
            }
        }

        /// <summary>
        /// Raised when an item is added to or removed from the SelectedListBox.
        /// </summary>
        public event EventHandler<ItemAddedOrRemovedEventArgs> ItemAddedOrRemoved;

        private void lstLeft_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click moves every highlighted entry, the same as the button.
            btnAdd_Click(sender, e);
        }

        private void lstRight_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnRemove_Click(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lstLeft = new System.Windows.Forms.ListBox();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lstRight = new System.Windows.Forms.ListBox();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // lstLeft
            //
            this.lstLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.lstLeft.FormattingEnabled = true;
            this.lstLeft.ItemHeight = 12;
            this.lstLeft.Location = new System.Drawing.Point(0, 0);
            this.lstLeft.Name = "lstLeft";
            this.lstLeft.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstLeft.Size = new System.Drawing.Size(180, 180);
            this.lstLeft.TabIndex = 0;
            this.lstLeft.SelectedIndexChanged += new System.EventHandler(this.lstLeft_SelectedIndexChanged);
            this.lstLeft.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstLeft_MouseDoubleClick);
            //
            // pnlButtons
            //
            this.pnlButtons.Controls.Add(this.btnAdd);
            this.pnlButtons.Controls.Add(this.btnRemove);
            this.pnlButtons.Controls.Add(this.btnAddAll);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlButtons.Location = new System.Drawing.Point(180, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(66, 180);
            this.pnlButtons.TabIndex = 1;
            //
            // btnAdd
            //
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(0, 32);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(66, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            //
            // btnRemove
            //
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(0, 55);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(66, 23);
            this.btnRemove.TabIndex = 1;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            //
            // btnAddAll
            //
            this.btnAddAll.Location = new System.Drawing.Point(0, 125);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(66, 23);
            this.btnAddAll.TabIndex = 2;
            this.btnAddAll.Text = ">>";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            //
            // lstRight
            //
            this.lstRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstRight.FormattingEnabled = true;
            this.lstRight.ItemHeight = 12;
            this.lstRight.Location = new System.Drawing.Point(246, 0);
            this.lstRight.Name = "lstRight";
            this.lstRight.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstRight.Size = new System.Drawing.Size(154, 180);
            this.lstRight.TabIndex = 2;
            this.lstRight.SelectedIndexChanged += new System.EventHandler(this.lstRight_SelectedIndexChanged);
            this.lstRight.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstRight_MouseDoubleClick);
            //
            // SelectedListBox
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstRight);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lstLeft);
            this.Name = "SelectedListBox";
            this.Size = new System.Drawing.Size(400, 180);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    public class ItemAddedOrRemovedEventArgs : EventArgs
    {
        public bool IsAdded { get; set; }
        public IList<object> Objects { get; set; }

        public ItemAddedOrRemovedEventArgs(IList<object> objects, bool isAdded)
        {
            Objects = objects;
            IsAdded = isAdded;
        }
    }
}
