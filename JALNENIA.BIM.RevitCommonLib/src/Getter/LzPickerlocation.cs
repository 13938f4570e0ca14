using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Systemex = System.ApplicationException;
using Autodesk.Revit.Exceptions;

namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    #region Interface
    /// <summary>
    /// 通过ElementId的LzSelectionPass对象
    /// </summary>
    public abstract class LzSelectionPass : ISelectionFilter
    {
        /// <summary>
        /// 本身(this) 和 子类(m_subPass) 的关系
        /// </summary>
        private PassLogic m_logic;
        /// <summary>
        /// 子类的匹配规则
        /// </summary>
        private LzSelectionPass m_subPass;
        /// <summary>
        /// 本身是否会命中
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected abstract bool CurrentAllow(Element element);
        /// <summary>
        /// 匹配规则+自身判断合并后判断是否命中该规则
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public bool AllowElement(Element element){
            // The own rule is evaluated first. Or accepts straight away on a hit, and And rejects
            // straight away on a miss; only the remaining cases consult the sub-pass.
            bool currAllowed = this.CurrentAllow(element);
            if (currAllowed && this.m_logic == PassLogic.Or)
            {
                return true;
            }
            if (!currAllowed && this.m_logic == PassLogic.And)
            {
                return false;
            }
            // With no sub-pass, only an And link whose own rule fails rejects. Every other case
            // reaches the final return true.
            if (this.m_subPass != null)
            {
                bool subAllowed = this.m_subPass.AllowElement(element);
                switch (this.m_logic)
                {
                    case PassLogic.And:
                        return subAllowed;
                    case PassLogic.Or:
                        return subAllowed || currAllowed;
                    // Not means "sub-pass accepts and this rule rejects". For example, sub true
                    // and own false gives true, while own true always gives false.
                    case PassLogic.Not:
                        return subAllowed && !currAllowed;
                }
            }
            return true;
        }

        /// <summary>
        /// References are never filtered by this chain; only elements are tested.
        /// </summary>
        public bool AllowReference(Reference reference, XYZ point)
        {
            return true;
        }
        protected LzSelectionPass()  {}
        protected LzSelectionPass(LzSelectionPass subPass, PassLogic logic){
            this.m_subPass = subPass;
            this.m_logic = logic;
        }
    }
    /// <summary>
    /// 通过回调函数实现的匹配规则
    /// </summary>
    public class LzDelegatePass: LzSelectionPass
    {
        private readonly System.Func<Element, bool> m_rule;
        public LzDelegatePass(System.Func<Element, bool> rule) :base(){
            this.m_rule = rule;
        }
        /// <summary>
        /// Without an explicit logic value the link defaults to Or.
        /// </summary>
        public LzDelegatePass(System.Func<Element, bool> rule, LzSelectionPass subPass, PassLogic logic = PassLogic.Or) : base(subPass, logic){
            this.m_rule = rule;
        }
        protected override bool CurrentAllow(Element element){
            // A null rule rejects every element.
            return this.m_rule != null && this.m_rule(element);
        }
    }
    /// <summary>
    /// 通过GeometryObject的匹配规则
    /// </summary>
    public abstract class LzSelectionPass4Geometry : ISelectionFilter
    {
        protected Document m_doc;
        /// <summary>
        /// 本身(this) 和 子类(m_subPass) 的关系
        /// </summary>
        private PassLogic m_logic;
        /// <summary>
        /// 子类的匹配规则
        /// </summary>
        private LzSelectionPass4Geometry m_subPass;
        /// <summary>
        /// 本身是否会命中
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        protected abstract bool CurrentAllow(Reference reference, XYZ position);
        /// <summary>
        /// 匹配规则+自身判断合并后判断是否命中该规则
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public bool AllowElement(Element elem){
            // Elements always pass; this filter decides only on the picked reference.
            return true;
        }
        public bool AllowReference(Reference reference, XYZ position){
            // Same link rules as the element chain: Or accepts on an own hit, And rejects on an
            // own miss, and Not means sub accepts while this rejects.
            bool currAllowed = this.CurrentAllow(reference, position);
            if (currAllowed && this.m_logic == PassLogic.Or){
                return true;
            }
            if (!currAllowed && this.m_logic == PassLogic.And){
                return false;
            }
            if (this.m_subPass != null){
                bool subAllowed = this.m_subPass.AllowReference(reference, position);
                switch (this.m_logic){
                    case PassLogic.And:
                        return subAllowed;
                    case PassLogic.Or:
                        return subAllowed || currAllowed;
                    case PassLogic.Not:
                        return subAllowed && !currAllowed;
                }
            }
            return true;
        }
        protected LzSelectionPass4Geometry(Document doc)
        {
            this.m_doc = doc;
        }
        protected LzSelectionPass4Geometry(Document doc, LzSelectionPass4Geometry subPass, PassLogic logic)
        {
            this.m_doc = doc;
            this.m_subPass = subPass;
            this.m_logic = logic;
        }
    }
    /// <summary>
    /// 通过回调函数实现的匹配规则
    /// </summary>
    public class LzDelegatePass4Geometry : LzSelectionPass4Geometry
    {
        private readonly System.Func<Document, Reference, XYZ, bool> m_rule;
        public LzDelegatePass4Geometry(System.Func<Document, Reference, XYZ, bool> rule, Document doc) : base(doc)
        {
            this.m_rule = rule;
        }
        protected override bool CurrentAllow(Reference reference, XYZ position)
        {
            return this.m_rule != null && this.m_rule(this.m_doc, reference, position);
        }
    }
    /// <summary>
    /// 元素/点 选择类
    /// </summary>
    public class LzValidatorPicker
    {
        private LzSelectionPass m_validator;
        private LzPicker m_picker;
        public LzValidatorPicker(UIDocument uidoc, LzSelectionPass validator)
        {
            this.m_validator = validator;
            this.m_picker = new LzPicker(uidoc);
        }
        public LzValidatorPicker(LzPicker picker, LzSelectionPass validator)
        {
            this.m_validator = validator;
            this.m_picker = picker;
        }
        /// <summary>
        /// 矩形框选图元(非编辑族状态)
        /// </summary>
        /// <param name="tips"></param>
        /// <returns></returns>
        public IEnumerable<T> RectElements<T>(string tips) where T : Element
        {
            // Picks with the validator, then silently drops elements that are not a T. The query
            // is lazy, so GetElement runs only when the result is enumerated.
            IList<Reference> references = this.m_picker.RectElements(tips, this.m_validator);
            return from reference in references
                   let element = this.m_picker.UIDoc.Document.GetElement(reference.ElementId)
                   where element is T
                   select element as T;
        }
        /// <summary>
        /// 矩形框选图元(非编辑族状态)
        /// </summary>
        /// <param name="pass"></param>
        /// <param name="tips"></param>
        /// <returns></returns>
        public IEnumerable<Element> RectElements(LzSelectionPass pass, string tips)
        {
            // The element lookup also runs only when the result is enumerated.
            return from reference in this.m_picker.RectElements(tips, pass)
                   select this.m_picker.UIDoc.Document.GetElement(reference.ElementId);
        }
        /// <summary>
        /// 单选图元(非编辑族状态)
        /// </summary>
        /// <param name="pass"></param>
        /// <param name="tips"></param>
        /// <returns></returns>
        public Element PickElement(LzSelectionPass pass, string tips)
        {
            Reference reference = this.m_picker.PickElement(tips, pass);
            return this.m_picker.UIDoc.Document.GetElement(reference.ElementId);
        }
        /// <summary>
        /// 单选图元(非编辑族状态)
        /// </summary>
        /// <param name="pass"></param>
        /// <param name="tips"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public Element PickElement(LzSelectionPass pass, string tips, out XYZ point)
        {
            Reference reference = this.m_picker.PickElement(tips, pass, out point);
            return this.m_picker.UIDoc.Document.GetElement(reference.ElementId);
        }
        /// <summary>
        /// 单选图元(非编辑族状态)
        /// </summary>
        /// <param name="tips"></param>
        /// <returns></returns>
        public T PickElement<T>(string tips) where T : Element
        {
            Reference reference = this.m_picker.PickElement(tips, this.m_validator);
            // Resolved from the whole reference and cast with as, so a non-T element gives null
            // instead of throwing.
            Element elementWithoutInstance = this.m_picker.UIDoc.Document.GetElement(reference);
            return elementWithoutInstance as T;
        }
        /// <summary>
        /// 手选图元(非编辑族状态)
        /// </summary>
        /// <param name="pass"></param>
        /// <param name="tips"></param>
        /// <returns></returns>
        public IEnumerable<Element> PickElements(LzSelectionPass pass, string tips)
        {
            return from reference in this.m_picker.PickElements(tips, pass)
                   select this.m_picker.UIDoc.Document.GetElement(reference);
        }
        /// <summary>
        /// 手选图元(非编辑族状态)
        /// </summary>
        /// <param name="tips"></param>
        /// <returns></returns>
        public IEnumerable<T> PickElements<T>(string tips) where T : Element
        {
            IList<Reference> references = this.m_picker.PickElements(tips, this.m_validator);
            return from reference in references
                   let element = this.m_picker.UIDoc.Document.GetElement(reference.ElementId)
                   where element is T
                   select element as T;
        }
        /// <summary>
        /// 选取点
        /// </summary>
        /// <param name="tips"></param>
        /// <param name="snap"></param>
        /// <returns></returns>
        public XYZ PickPoint(string tips, ObjectSnapTypes snap = ObjectSnapTypes.Endpoints | ObjectSnapTypes.Midpoints | ObjectSnapTypes.Nearest | ObjectSnapTypes.WorkPlaneGrid | ObjectSnapTypes.Intersections | ObjectSnapTypes.Centers | ObjectSnapTypes.Perpendicular | ObjectSnapTypes.Tangents | ObjectSnapTypes.Quadrants)
        {
            // None selects the overload without snap settings, rather than passing an empty set of
            // snaps.
            if (snap == ObjectSnapTypes.None)
            {
                return this.m_picker.PickPoint(tips);
            }
            return this.m_picker.PickPoint(tips, snap);
        }
        /// <summary>
        /// 暂时提交事务后选取点
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="tips"></param>
        /// <param name="snap"></param>
        /// <returns></returns>
        public XYZ PickPointUnderTransaction(Transaction trans, string tips, ObjectSnapTypes snap = ObjectSnapTypes.Endpoints | ObjectSnapTypes.Midpoints | ObjectSnapTypes.Nearest | ObjectSnapTypes.WorkPlaneGrid | ObjectSnapTypes.Intersections | ObjectSnapTypes.Centers | ObjectSnapTypes.Perpendicular | ObjectSnapTypes.Tangents | ObjectSnapTypes.Quadrants)
        {
            // The transaction must already be started. Its work so far is committed before the
            // pick, and the same object is started again afterwards, so one edit ends up split
            // across two commits.
            TransactionStatus status = trans.GetStatus();
            if (status != TransactionStatus.Started)
            {
                throw new Systemex(ExternalExceptions.RepeatTransactionException) ;
            }
            trans.Commit();
            // If the pick throws, the transaction stays committed and is not started again.
            XYZ result = this.PickPoint(tips, snap);
            if (TransactionStatus.Started != trans.Start())
            {
                throw new Systemex(ExternalExceptions.RepeatTransactionException);
            }
            return result;
        }
        /// <summary>
        /// 点选图元后返回与图元相交的点
        /// </summary>
        /// <param name="pass"></param>
        /// <param name="tips"></param>
        /// <returns></returns>
        public XYZ PickPointOnElement(LzSelectionPass pass, string tips)
        {
            Element element;
            return this.PickPointOnElement(pass, tips, out element);
        }
        /// <summary>
        /// 点选图元后返回与图元相交的点和图元
        /// </summary>
        /// <param name="pass"></param>
        /// <param name="tips"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public XYZ PickPointOnElement(LzSelectionPass pass, string tips, out Element element)
        {
            // Faces are picked, so GlobalPoint is the clicked point on the face of the returned
            // element.
            Reference reference = this.m_picker.PickObject(ObjectType.Face, pass, tips);
            element = this.m_picker.UIDoc.Document.GetElement(reference);
            return reference.GlobalPoint;
        }
        /// <summary>
        /// 框选
        /// </summary>
        /// <param name="tips"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void PickBox(string tips, out XYZ min, out XYZ max)
        {
            this.m_picker.PickBox(PickBoxStyle.Enclosing, tips, out min, out max);
        }
        /// <summary>
        /// 框选
        /// </summary>
        /// <param name="tips"></param>
        /// <param name="first"></param>
        /// <param name="second"></param>
        public void PickBoxDirectional(string tips, out XYZ first, out XYZ second)
        {
            // Directional keeps the two corners in drag order instead of returning them as minimum
            // and maximum.
            this.m_picker.PickBox(PickBoxStyle.Directional, tips, out first, out second);
        }
        /// <summary>
        /// 选取图元上的点和线
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="elePass"></param>
        /// <param name="tips"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public T PickGeometryObjectOnElement<T>(LzSelectionPass elePass, string tips, out Element element) where T : GeometryObject
        {
            Reference reference1 = this.m_picker.PickObject(ObjectType.Edge, new LzCombinationPass(elePass, new LzDelegatePass4Geometry((doc1, reference, point) => doc1.GetElement(reference) is T, this.m_picker.UIDoc.Document)), tips);
            element = this.m_picker.UIDoc.Document.GetElement(reference1);
            Document doc = this.m_picker.UIDoc.Document;
            Element element1 = doc.GetElement(reference1);
            GeometryObject geoObject = element1.GetGeometryObjectFromReference(reference1);
            return geoObject as T;
        }
        /// <summary>
        /// 选取图元上的点和线
        /// </summary>
        /// <typeparam name="TGeometry"></typeparam>
        /// <typeparam name="TElement"></typeparam>
        /// <param name="tips"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public TGeometry PickGeometryObjectOnElement<TGeometry, TElement>(string tips, out TElement element) where TGeometry : GeometryObject where TElement : Element
        {
            Reference reference1 = this.m_picker.PickObject(ObjectType.Edge, new LzCombinationPass(this.m_validator, new LzDelegatePass4Geometry((doc1, reference, point) => doc1.GetElement(reference) is TGeometry, this.m_picker.UIDoc.Document)), tips);
            element = (this.m_picker.UIDoc.Document.GetElement(reference1) as TElement);
            Document doc = this.m_picker.UIDoc.Document;
            Element element1 = doc.GetElement(reference1);
            GeometryObject geoObject = element1.GetGeometryObjectFromReference(reference1);
            return geoObject as TGeometry;
        }
    }
    #endregion
}
