/*
 * Creates annotation tags for a family instance in the active view of the document given to the
 * constructor, whose category is kept to steer parameter handling. NewAccessoryTagNoLine makes a
 * category-default tag at a point inside whatever transaction the caller already has open, sets
 * its text, style and leader, and returns its id. NewAccessoryTagLeadLine first makes sure the two
 * 自动标记 types are loaded, turns a direction in radians into a bearing, picks a sector that sets the
 * tag one foot from the point, and passes on to CreateTagLeadLine. That method picks the up or
 * down type from the bearing, creates the tag, then edits its family document's 文字, 文字大小 and 标记类型
 * parameters in several transactions before calling Load_Family. Because each of those steps opens
 * its own transaction, the lead-line path must run with none open on m_doc.
 */
#region 

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using JALNENIA.BIM.RevitCommonLib.Getter;
using System;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// 标识点类
    /// </summary>
    public class LzAccessoryTagClass
    {
        #region 私有设备信息
        /// <summary>
        /// 族库地址
        /// </summary>
        readonly string RFA_LIB_PATH;
        /// <summary>
        /// 所选设备
        /// </summary>
        Document m_doc;
        /// <summary>
        /// 设备类型
        /// </summary>
        BuiltInCategory m_category;
        /// <summary>
        /// 设备族名
        /// </summary>

        string m_name;

        #endregion
        #region 构造函数
        /// <summary>
        /// 标识类的构造函数
        /// </summary>
        /// <param name="doc">所选设备的文档</param>
        /// <param name="category">所选设备的类型名</param>
        public LzAccessoryTagClass(Document doc, BuiltInCategory category)
        {
            // Both fields are used by every later call: m_doc receives all project-side tags and
            // transactions, and m_category decides in CreateTagLeadLine which kind of 标记类型
            // parameter is added and how it is set.
            m_doc = doc;
            m_category = category;

        }
        #endregion
        #region 计算
        /// <summary>
        /// 观察如何在给定的点插入新的标识，不带线段
        /// </summary>
        /// <param name="accessory"> 当前点选择的构件</param>
        /// <param name="position"> 标识点位置</param>
        /// <param name="tagStyle"> 标识类型</param>
        /// <param name="text">标识的文字</param>
        /// <returns> 新建成功后返回文字标注的id</returns>
        public ElementId NewAccessoryTagNoLine(FamilyInstance accessory, XYZ position, TagStyleWrap tagStyle, PointTagContent tagContent, string text)
        {
            #region 在指定点插入新的设备标签
            // The tag takes its category's tag type and has no leader. The leader is switched on
            // further down, with its end at the given position.
            IndependentTag tag = IndependentTag.Create(
                m_doc,
                m_doc.ActiveView.Id,
                new Reference(accessory),
                false,
                TagMode.TM_ADDBY_CATEGORY,
                TagOrientation.Horizontal,       // 采用水平方向
                position);
            #endregion
            #region 计算文本设置
            #region 判断文本是否要求显示文本
            // Content options without a case keep the text the category tag type produces; for
            // GivenContent the text argument is used as passed.
            switch (tagContent)
            {
                // 仅显示族名或者名
                case PointTagContent.FamilyNameOnly:
                    // FamilyName comes from the instance's type, so all instances of one family
                    // get the same label.
                    tag.TagText = accessory.Symbol.FamilyName;
                    break;
                case PointTagContent.TypeNamePreOnly:
                    // Symbol.Name is the type name, which can differ between types of one family.
                    tag.TagText = accessory.Symbol.Name;
                    break;
                case PointTagContent.GivenContent:
                    tag.TagText = text;
                    break;
                default:
                    break;
            }

            #endregion
            #endregion
            // Only the text style makes this a text tag. Both picture styles keep the tag as made.
            switch (tagStyle)
            {
                // 如果请求文本标签，找到文本标签
                case TagStyleWrap.TS_TEXT:
                    tag.IsTextTag = true;
                    break;
                // 如果请求图片标签，修改图片
                case TagStyleWrap.TS_PICTURE:
                    break;
                case TagStyleWrap.TS_PICTURE_AND_TEXT:
                    break;
            }
            // 添加引线
            tag.HasLeader = true;
            // The leader end sits exactly on the given position, so the leader reaches the
            // component at that point while the head is moved away below.
            tag.LeaderEnd = position;
            // 500 / 304.8 turns 500 mm into Revit's internal feet (about 1.64 ft), so the head is
            // shifted that far along both X and Z from the leader end; Regenerate then runs before
            // the id is returned.
            tag.TagHeadPosition = position + new XYZ(500 / 304.8, 0, 500 / 304.8);
            //更新标记
            m_doc.Regenerate();
            // 返回标记ID
            return tag.Id;
        }

        /// <summary>
        /// 观察如何在给定的点插入新的标识，带线段
        /// </summary>
        /// <param name="equipment">当前点选择的构件</param>
        /// <param name="position">标识点位置</param>
        /// <param name="tagStyle">标识类型</param>
        public void NewAccessoryTagLeadLine(FamilyInstance equipment, XYZ position, TagStyleWrap tagStyle, PointTagContent tagContent, double angle, string text)
        {
            #region 自定义标记
            //如果改为嵌入族的方法(v1.5.1)
            string nameUp = string.Format(@"{0}\{1}\标识族库\自动标记.rfa", HelpClass.TopSecretName, LzCommonApp.strInterfacePath);
            // nameUp and nameDown build the same file path; the two loads that use them differ
            // only in the type name requested.
            string nameDown = string.Format(@"{0}\{1}\标识族库\自动标记.rfa", HelpClass.TopSecretName, LzCommonApp.strInterfacePath);
            // Both types are searched by family name 自动标记 and their type names; if either lookup
            // yields null, the load block below runs.
            FamilySymbol symbolUp = IxreZoDBSearch.GetElement<FamilySymbol>(m_doc, IxreZoDBSearch.GetElementIdInFamilySymbol(m_doc, "自动标记", "标记-向上引线"));
            FamilySymbol symbolDown = IxreZoDBSearch.GetElement<FamilySymbol>(m_doc, IxreZoDBSearch.GetElementIdInFamilySymbol(m_doc, "自动标记", "标记-向下引线"));
            if ((symbolUp == null) || (symbolDown == null))
            {
                // Loading and the repeated lookups share one transaction, 加载族; it only starts when
                // at least one type is missing, so a document that already holds both skips it.
                using (Transaction pointTagTrans = new Transaction(m_doc, "加载族"))
                {
                    pointTagTrans.Start();
                    // The version string is compared with exactly "Revit2013"; every other value
                    // takes the interface-directory loader.
                    if (LzCommonApp.m_revitVersion != "Revit2013")
                    {
                        LzCommon.LzCommon.LoadFamilyFromInterfaceDirectory(m_doc, nameUp, "标记-向上引线");//标识族库
                        LzCommon.LzCommon.LoadFamilyFromInterfaceDirectory(m_doc, nameDown, "标记-向下引线");//标识族库
                    }
                    else
                    {
                        // The 2013 branch loads two separate files, rfaup and rfadown, from the
                        // config folder and deletes each right after loading, so they must be
                        // present again before the next load on that version.
                        string tempPath = string.Format(@"{0}\{1}\config", HelpClass.TopSecretName, LzCommonApp.strInterfacePath);
                        string up = tempPath + @"\rfaup";//标识族库
                        string down = tempPath + @"\rfadown";//标识族库
                        m_doc.LoadFamily(up);
                        m_doc.LoadFamily(down);
                        LzDelFiles.SureDelFiles(up);
                        LzDelFiles.SureDelFiles(down);
                    }
                    // The lookups are repeated inside the same transaction so the types loaded
                    // just above are picked up.
                    symbolUp = IxreZoDBSearch.GetElement<FamilySymbol>(m_doc, IxreZoDBSearch.GetElementIdInFamilySymbol(m_doc, "自动标记", "标记-向上引线"));
                    symbolDown = IxreZoDBSearch.GetElement<FamilySymbol>(m_doc, IxreZoDBSearch.GetElementIdInFamilySymbol(m_doc, "自动标记", "标记-向下引线"));
                    pointTagTrans.Commit();
                }
            }//if
            #endregion
            #region 带方向标记
            // 点的方向转方位角
            #region 点的方向转方位角

            angle = 90 - angle / Math.PI * 180;
            #endregion
            // angle now holds 90 minus the input in degrees, a bearing measured clockwise from +Y:
            // an input of 0 rad (along +X) gives 90, π/2 gives 0 and π gives -90. b and l are only
            // the plan X and Y of the position.
            double b = position.X, l = position.Y;
            // 偏移角度向下
            for (int i = 0; i < 6; i++)
            {
                // This loop checks six 60-degree sectors, open below and closed above, centred on
                // -90, -30, 30, 90, 150 and 210. A hit places the tag one sector step away and
                // passes clear as true.
                if (-90 + 60 * i - 30 < angle && angle <= -90 + 60 * i + 30)
                {
                    // a is the centre of the matched sector. Example: an input of π/6 gives
                    // bearing 60, which falls in (0, 60] at i = 2, so a = 30.
                    double a = -90 + 60 * i;
                    double hd = Math.PI * a / 180;
                    double d = 1;
                    // The centre is fed to Sin and Cos as an ordinary counterclockwise angle; for
                    // a = 30 this gives xx ≈ 0.866 and yy = 0.5.
                    double yy = Math.Sin(hd), xx = Math.Cos(hd);
                    // longd works out to exactly 1 (3048 / 10000 = 0.3048, divided by 0.3048), one
                    // internal foot times d, so the example tag lands at position + (0.866, 0.5)
                    // with Z unchanged.
                    Double longd = d * 3048 / 10000 / 0.3048, x = b + longd * xx, y = l + longd * yy;
                    XYZ tagLocation = new XYZ(x, y, position.Z);
                    // The bearing, not the sector centre, is passed on, because CreateTagLeadLine
                    // uses it to pick the up or down type and the horizontal bands.
                    CreateTagLeadLine(equipment, tagLocation, angle, symbolUp, symbolDown, tagStyle, true);
                    return;
                }
            }
            // 偏移角度向下
            for (int i = 0; i < 6; i++)
            {
                // This loop is reached only when the first loop missed, which in practice means
                // angles above 240 and below 300.
                if (-90 + 60 * i + 30 < angle && angle < -90 + 60 * i + 90)
                {
                    // Of this loop's open ranges only i = 5, (240, 300), lies outside the first
                    // loop's sectors, so a is always 210 here and the offset is about (-0.866,
                    // -0.5). Bearings at or below -120, or at or above 300, match neither loop and
                    // the method ends without creating a tag.
                    double a = -90 + 60 * i;
                    double hd = Math.PI * a / 180;
                    double d = 1;
                    double yy = Math.Sin(hd), xx = Math.Cos(hd);
                    Double longd = d * 3048 / 10000 / 0.3048, x = b + longd * xx, y = l + longd * yy;
                    XYZ tagLocation = new XYZ(x, y, position.Z);
                    // false lands in the addLeader slot of IndependentTag.Create, so tags from
                    // this loop get no leader.
                    CreateTagLeadLine(equipment, tagLocation, angle, symbolUp, symbolDown, tagStyle, false);
                    return;

                }
            }
            #endregion

        }

        /// <summary>
        /// 观察如何在给定的点插入新的标识
        /// </summary>
        /// <param name="equipment">当前点选择的构件</param>
        /// <param name="location">标识位置</param>
        /// <param name="angle">标识角度</param>
        /// <param name="symbolUp">标识符向上</param>
        /// <param name="symbolDown">自动标记符向下</param>
        /// <param name="clear">清空链表</param>
        private void CreateTagLeadLine(FamilyInstance equipment, XYZ location, double angle, FamilySymbol symbolUp, FamilySymbol symbolDown, TagStyleWrap tagStyle, bool clear = true)
        {
            // The choice uses the bearing: (-90, 90], the half facing +Y, takes 标记-向下引线 and every
            // other bearing takes 标记-向上引线; for example bearing 60 gives the down type and 210 the
            // up type. The same symbol is used again at the end for Load_Family.
            FamilySymbol symbol = null;

            if ((-90 < angle) && (angle <= 90))
            {
                symbol = symbolDown;
                //标记上下不同
            }
            else
            {
                symbol = symbolUp;
            }
            Reference reference = new Reference(equipment);

            // 创建自定义标记
            IndependentTag tag;
            using (Transaction tagTrans = new Transaction(m_doc, "创建标记"))
            {
                tagTrans.Start();
                // In this overload the fifth argument is the addLeader flag, so clear decides
                // whether a leader is drawn. The tag is committed in its own transaction first
                // because the family document below is reached through the tag's type id.
                tag = IndependentTag.Create(
                  m_doc,
                  symbol.Id,
                  m_doc.ActiveView.Id,
                  reference,
                  clear,      // 强制清理可用标签句柄
                  TagOrientation.Vertical,       // 采用垂直方向
                  location);
                tagTrans.Commit();
            }
            if (tag != null)
            {
                // 修改族文字信息
                #region 标记文字信息修改

                //判断文档类型是否为绘图单位
                Document famDocText = IxreZoDBSearch.GetFamilyDocument(m_doc, m_doc.GetElement((m_doc.GetElement(tag.GetTypeId()) as FamilySymbol).Family.Id) as Family);
                // famDocText is the document IxreZoDBSearch.GetFamilyDocument returns for the
                // family of the tag's type; all parameter edits below go through its
                // FamilyManager, not m_doc's.
                FamilyManager tagFamilyText = famDocText.FamilyManager;
                // First pass: makes sure 文字 (text) and 文字大小 (length) exist, then writes the
                // instance title and 3 / 304.8, i.e. 3 mm in feet (about 0.00984).
                using (Transaction tag_text = new Transaction(famDocText, "修改标记文字"))
                {
                    tag_text.Start();
                    //判断文字类型的参数
                    #region 添加文字族文字
                    if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyText, "文字"))
                    {
                        tagFamilyText.AddParameter("文字", BuiltInParameterGroup.PG_DATA, ParameterType.Text, false);
                    }
                    if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyText, "文字大小"))
                    {
                        tagFamilyText.AddParameter("文字大小", BuiltInParameterGroup.PG_IFC_ANALYTICAL, ParameterType.Length, false);
                    }
                    #endregion
                    foreach (FamilyParameter t in tagFamilyText.Parameters)
                    {
                        switch (t.Definition.Name)
                        {
                            case "文字":
                                tagFamilyText.Set(t, equipment.GetTitle());
                                break;
                            case "文字大小":
                                tagFamilyText.Set(t, 3 / 304.8);
                                break;
                            default:
                                break;
                        }
                    }
                    tag_text.Commit();
                }
                #endregion
                // 修改图片还是文本标签
                #region 设置是否为文字标签
                using (Transaction t3 = new Transaction(m_doc, "标识类型"))
                {
                    // Unlike NewAccessoryTagNoLine, both picture styles here set IsTextTag to
                    // false explicitly; a value outside the three cases leaves the tag as created.
                    t3.Start();
                    switch (tagStyle)
                    {
                        // 如果请求文本标签，找到文本标签
                        case TagStyleWrap.TS_TEXT:
                            tag.IsTextTag = true;
                            break;
                        // 如果请求图片标签，修改图片
                        case TagStyleWrap.TS_PICTURE:
                            tag.IsTextTag = false;
                            break;
                        case TagStyleWrap.TS_PICTURE_AND_TEXT:
                            tag.IsTextTag = false;
                            break;
                    }
                    t3.Commit();
                }

                #endregion
                //加载族参数
                #region 去除所有族参数,自己添加所需族参数
                using (Transaction tag_reCreateParameter = new Transaction(famDocText, "返工族参数"))
                {
                    // Second pass on the same family document: 文字 and 文字大小 are checked again, and
                    // 标记类型 is added only when missing, as Yes/No for conduit, duct, pipe and
                    // structural framing, as Text for the three fitting categories, and not at all
                    // for other categories.
                    tag_reCreateParameter.Start();
                    FamilyManager tagFamilyReCreateParameter = famDocText.FamilyManager;
                    if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyReCreateParameter, "文字"))
                    {
                        tagFamilyReCreateParameter.AddParameter("文字", BuiltInParameterGroup.PG_DATA, ParameterType.Text, false);
                    }
                    if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyReCreateParameter, "标记类型"))
                    {
                        //判断是梁、管还是风-定义标识类型
                        if ((m_category == BuiltInCategory.OST_CurveBasedFamilyConduit)
                            || (m_category == BuiltInCategory.OST_DuctCurves)
                            || (m_category == BuiltInCategory.OST_PipeCurves)
                            || (m_category == BuiltInCategory.OST_StructuralFraming))
                        {
                            //是否使用水平线作为自动标记族
                            tagFamilyReCreateParameter.AddParameter("标记类型", BuiltInParameterGroup.PG_DATA, ParameterType.YesNo, false);
                        }
                        else if ((m_category == BuiltInCategory.OST_ConduitFitting)
                            || (m_category == BuiltInCategory.OST_DuctFitting)
                            || (m_category == BuiltInCategory.OST_PipeFitting))
                        {
                            //非横坐标的话，默认是垂直标记方式
                            tagFamilyReCreateParameter.AddParameter("标记类型", BuiltInParameterGroup.PG_DATA, ParameterType.Text, false);
                        }
                    }
                    if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyReCreateParameter, "文字大小"))
                    {
                        tagFamilyReCreateParameter.AddParameter("文字大小", BuiltInParameterGroup.PG_IFC_ANALYTICAL, ParameterType.Length, false);

                    }
                    tag_reCreateParameter.Commit();
                }
                #endregion
                #region 重新赋值族参数
                using (Transaction tag_reSetParameter = new Transaction(famDocText, "重设族参数"))
                {
                    tag_reSetParameter.Start();
                    FamilyManager tagFamilyReSetParameter = famDocText.FamilyManager;
                    // Third pass writes the values; 文字 and 文字大小 receive the same title and 3 mm as
                    // in the first pass.
                    foreach (FamilyParameter t in tagFamilyReSetParameter.Parameters)
                    {
                        switch (t.Definition.Name)
                        {
                            case "文字":
                                tagFamilyReSetParameter.Set(t, equipment.GetTitle());
                                break;
                            case "文字大小":
                                tagFamilyReSetParameter.Set(t, 3 / 304.8);
                                break;
                            case "标记类型":
                                // This category test mirrors the one that created 标记类型, so curve
                                // categories meet the Yes/No form and fittings the Text form.
                                if ((m_category == BuiltInCategory.OST_CurveBasedFamilyConduit)
                                    || (m_category == BuiltInCategory.OST_DuctCurves)
                                    || (m_category == BuiltInCategory.OST_PipeCurves)
                                    || (m_category == BuiltInCategory.OST_StructuralFraming))//如果是梁、管还是风管)
                                {
                                    //判断标记类型是否和水平线一样，也就是角度端点为0或者180度的时候tritag应该为true
                                    #region 装饰线端点角度（angle 已是角度）
                                    /*
                                     * 端点的角度处理规则，分别标记为次三次四个角度区间
                                     * (,30],(30,90],(90,150],(150,180]
                                     * (-30,0],(0,-90],(-90,-150],(-150,-180]
                                     */
                                    double tempEndAngle = angle;
                                    #endregion
                                    #region 通过角度是否是水平方向来确定标记采用哪种标记族（水平或自定义）
                                    // The horizontal bands of the bearing are (0,30], (150,180],
                                    // (-30,0] and (-180,-150]; for example bearing 20 or 170 takes
                                    // this branch, while 60 or 210 falls to the else branch.
                                    if (((0 < tempEndAngle) && (tempEndAngle <= 30))
                                        || ((150 < tempEndAngle) && (tempEndAngle <= 180))
                                        || ((-30 < tempEndAngle) && (tempEndAngle <= 0))
                                        || ((-180 < tempEndAngle) && (tempEndAngle <= -150)))
                                    {
                                        //修改族类型为：水平下拉(首字母T代表true,F代表False)
                                        //1.这个族类型的判断就代表着是否要在实例上添加水平下拉算式
                                        //2.这个族类型可以通过设置true和false改变族类型名称(TRUE/FALSE)
                                        //3.但由于采用的是模糊匹配，每次设置都可能更改前次的设置，导致出问题
                                        //4.故这里不采用这种方式，采用字母替代，而此字母是需要和族保持一致的
                                        tagFamilyReSetParameter.Set(t, 'T');

                                        // Inside the horizontal bands only (0,30] and (-30,0] also
                                        // lie in the down-type half, so bearing 20 switches to
                                        // two-line text while 170 keeps one line.
                                        if ((-90 < angle) && (angle <= 90))
                                        {
                                            // 修改族文字信息
                                            #region 向下文字方向修改
                                            //判断文档类型是否为绘图单位
                                            Document famDocText1 = famDocText;
                                            FamilyManager tagFamilyText1 = famDocText1.FamilyManager;
                                            //判断文字类型的参数
                                            #region 添加文字族文字
                                            if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyText1, "文字"))
                                            {
                                                tagFamilyText1.AddParameter("文字", BuiltInParameterGroup.PG_DATA, ParameterType.Text, false);
                                            }
                                            if (!IxreZoDBSearch.HasFamilyTypeParameter(tagFamilyText1, "文字大小"))
                                            {
                                                tagFamilyText1.AddParameter("文字大小", BuiltInParameterGroup.PG_IFC_ANALYTICAL, ParameterType.Length, false);
                                            }
                                            #endregion
                                            // These writes happen while the outer loop is still
                                            // walking the same parameter set, so if 文字 or 文字大小
                                            // comes after 标记类型, the outer cases overwrite them
                                            // with the single-line title and 3 mm; the result
                                            // follows the order Parameters yields.
                                            foreach (FamilyParameter t11 in tagFamilyText1.Parameters)
                                            {
                                                switch (t11.Definition.Name)
                                                {
                                                    case "文字":
                                                        // 如果是横坐标标记图片类型获取一个两行字符串
                                                        tagFamilyText1.Set(t11, equipment.LookupParameter("架空代号")?.AsString() + "\n" + equipment.GetTitle());
                                                        break;
                                                    case "文字大小":
                                                        // 2.5 / 304.8 is 2.5 mm in feet, smaller than the 3
                                                        // mm used for single-line text.
                                                        tagFamilyText1.Set(t11, 2.5 / 304.8);
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            #endregion
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        // Angles outside the horizontal bands set the Yes/No
                                        // parameter made for curves to No: the vertical pull-down.
                                        tagFamilyReSetParameter.Set(t, 0);
                                        break;
                                    }
                                    #endregion
                                }
                                else if ((m_category == BuiltInCategory.OST_ConduitFitting)
                                       || (m_category == BuiltInCategory.OST_DuctFitting)
                                       || (m_category == BuiltInCategory.OST_PipeFitting))//如果是梁、管还是风管)
                                {
                                    //非横坐标的话，默认是垂直标记方式
                                    tagFamilyReSetParameter.Set(t, "垂直下拉");
                                    break;
                                }
                                break;
                            default:
                                break;
                        }//switch
                    }//foreach
                    tag_reSetParameter.Commit();
                }//using
                #endregion
                #region 重新加载族标记
                using (Transaction tag_builtIn = new Transaction(m_doc, "标记族加载"))
                {
                    #region 强制修改设备下的族的族标记
                    tag_builtIn.Start();
                    // Runs only after every family-document transaction has committed, with the
                    // symbol chosen from the bearing and the stored category, inside its own
                    // transaction on the project document.
                    tag.Load_Family(m_doc, symbol, m_category);
                    tag_builtIn.Commit();
                    #endregion
                }
                #endregion

            }

        }
        #endregion
    }
}
#endregion
