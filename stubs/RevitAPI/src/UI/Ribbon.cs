// Part of the stand-in for Revit's API: ribbon panels and buttons, which record what is added to them.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public abstract class RibbonItemData
    {
        internal RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        internal abstract RibbonItem CreateItem();
    }

    public abstract class ButtonData : RibbonItemData
    {
        internal ButtonData(string name, string text) : base(name) { Text = text; }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }

        internal override RibbonItem CreateItem() => new PushButton(this);
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData data) { Name = data.Name; ItemText = data.Text; ToolTip = data.ToolTip; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class RibbonButton : RibbonItem
    {
        internal RibbonButton(RibbonItemData data) : base(data) { }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            AvailabilityClassName = data.AvailabilityClassName;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class RibbonPanel
    {
        /// <summary>The items in order; null stands for a separator.</summary>
        readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string tabName, string name) { TabName = tabName; Name = name; }

        internal string TabName { get; }
        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData itemData) => Add(itemData);
        public void AddSeparator() => items.Add(null);

        /// <summary>
        /// Unlike Revit, which stacks these items in one column of the panel, this stub adds them
        /// one after another as ordinary items and records no stacking, so GetItems cannot tell
        /// them from items added singly.
        /// </summary>
        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2) =>
            new List<RibbonItem> { Add(item1), Add(item2) };

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3) =>
            new List<RibbonItem> { Add(item1), Add(item2), Add(item3) };

        public IList<RibbonItem> GetItems() => items.Where(i => i != null).ToList();

        RibbonItem Add(RibbonItemData data)
        {
            if (GetItems().Any(i => i.Name == data.Name))
                throw new Exceptions.ArgumentException("The name " + data.Name + " is already used in panel " + Name + ".");
            var item = data.CreateItem();
            items.Add(item);
            return item;
        }
    }
}
