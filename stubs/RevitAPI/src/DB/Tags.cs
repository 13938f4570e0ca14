// Part of the stand-in for Revit's API: tags of elements (IndependentTag), placed in a view with a head and an optional leader.
namespace Autodesk.Revit.DB
{
    public enum TagOrientation { Horizontal, Vertical, AnyModelDirection }

    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY, TM_ADDBY_MATERIAL }

    /// <summary>Stand-in: a tag keeps the element it tags, its head and leader end, and its text. The text is the tagged
    /// element's type name until set (the code of this project sets TagText and IsTextTag, so they can be set here).</summary>
    public class IndependentTag : Element
    {
        internal IndependentTag() { category = BuiltInCategory.OST_MechanicalEquipmentTags; }

        XYZ head, leaderEnd;
        bool hasLeader;
        string text;

        public ElementId TaggedLocalElementId { get; private set; } = ElementId.InvalidElementId;
        public TagOrientation TagOrientation { get; set; }
        public bool IsTextTag { get; set; }

        public string TagText
        {
            get { return text ?? (document.GetElement(document.GetElement(TaggedLocalElementId)?.GetTypeId() ?? ElementId.InvalidElementId)?.Name ?? ""); }
            set { document.CheckModifiable(); text = value; }
        }

        public XYZ TagHeadPosition
        {
            get { return head; }
            set { document.CheckModifiable(); head = value; }
        }

        public bool HasLeader
        {
            get { return hasLeader; }
            set { document.CheckModifiable(); hasLeader = value; }
        }

        public XYZ LeaderEnd
        {
            get
            {
                if (!hasLeader) throw new Exceptions.InvalidOperationException("The tag has no leader.");
                return leaderEnd;
            }
            set
            {
                document.CheckModifiable();
                if (!hasLeader) throw new Exceptions.InvalidOperationException("The tag has no leader.");
                leaderEnd = value;
            }
        }

        /// <summary>Stand-in: the text's box round the head, each character as wide as 2.5 mm of paper is high, at the view's
        /// scale; turned a quarter for a vertical tag (text layout is Revit's kernel work).</summary>
        internal BoundingBoxXYZ TextBox()
        {
            double h = 2.5 / 304.8 * ((document.GetElement(OwnerViewId) as View)?.Scale ?? 100), w = TagText.Length * h;
            if (TagOrientation == TagOrientation.Vertical) { double t = w; w = h; h = t; }
            return new BoundingBoxXYZ { Min = new XYZ(head.X - w / 2, head.Y - h / 2, head.Z), Max = new XYZ(head.X + w / 2, head.Y + h / 2, head.Z) };
        }

        internal override object SaveExtra() => new object[] { base.SaveExtra(), head, leaderEnd, hasLeader, text };

        internal override void RestoreExtra(object state)
        {
            var s = (object[])state;
            base.RestoreExtra(s[0]);
            head = (XYZ)s[1]; leaderEnd = (XYZ)s[2]; hasLeader = (bool)s[3]; text = (string)s[4];
        }

        /// <summary>Tags the referenced element in the view with the given type; the leader, when asked for, ends at the point.</summary>
        public static IndependentTag Create(Document document, ElementId symbolId, ElementId ownerDBViewId, Reference referenceToTag, bool addLeader, TagOrientation tagOrientation, XYZ pnt)
        {
            var tag = Create(document, ownerDBViewId, referenceToTag, addLeader, TagMode.TM_ADDBY_CATEGORY, tagOrientation, pnt);
            if (!(document.GetElement(symbolId) is ElementType)) throw new Exceptions.ArgumentException("symbolId is not a type.");
            tag.SetTypeId(symbolId);
            return tag;
        }

        /// <summary>Tags the referenced element by its category; the store keeps no default tag types, so the tag has none.</summary>
        public static IndependentTag Create(Document document, ElementId ownerDBViewId, Reference referenceToTag, bool addLeader, TagMode tagMode, TagOrientation tagOrientation, XYZ pnt)
        {
            if (!(document.GetElement(ownerDBViewId) is View)) throw new Exceptions.ArgumentException("ownerDBViewId is not a view.");
            if (document.GetElement(referenceToTag.ElementId) == null) throw new Exceptions.ArgumentException("The reference is not to an element of the document.");
            var tag = (IndependentTag)document.Add(new IndependentTag());
            tag.OwnerViewId = ownerDBViewId;
            tag.TaggedLocalElementId = referenceToTag.ElementId;
            tag.TagOrientation = tagOrientation;
            tag.head = tag.leaderEnd = pnt;
            tag.hasLeader = addLeader;
            return tag;
        }
    }
}
