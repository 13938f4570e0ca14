using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using System.Windows;
using Autodesk.Revit.DB.ExtensibleStorage;
using ComLib.BC;
using JALNENIA.BIMPlat.Common;
using Schema = Autodesk.Revit.DB.ExtensibleStorage.Schema;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
	/// <summary>
	/// Stores a detail line id on tagged elements, clears tags, prepares tag families, measures
	/// tags and rewrites system abbreviations.
	/// </summary>
	public class LzTagClass
	{
		#region 管道打散标注
		/// <summary>
		/// Used as the schema id and also written as text into the "Key" field.
		/// </summary>
		static readonly Guid TAG_LINE_ID = new Guid("7A5C276F-B3F3-4EBA-97FC-38B7E47E462D");

		/// <summary>
		/// 读取已经标注的标记Id
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		public static int RetrieveTagLineId(IndependentTag tag)
		{
			// The value is read from the tagged element, not from the tag. Returns -1 when that
			// element is not in this document.
			Document doc = tag.Document;

			Element element = doc.GetElement(tag.TaggedLocalElementId);
			if (element == null)
				return -1;

			return ExtensibleStorageHelper.LoadValueInt(doc, element.Id, TAG_LINE_ID);
		}


		public static void StoreTagLineId(Document doc, ElementId tagId, ElementId lineId)
		{
			// Stores nothing unless tagId resolves to an MEPCurve.
			MEPCurve curve = doc.GetElement(tagId) as MEPCurve;
			if (curve == null)
				return;
			Schema schema = LookupOrCreateSchema(TAG_LINE_ID);
			Entity entity = new Entity(schema);
			entity.Set<string>(schema.GetField("Key"), TAG_LINE_ID.ToStrFormat());
			// Keeps the line id as its integer value. A later store replaces this entity on the
			// element.
			entity.Set<int>(schema.GetField("Value"), lineId.IntegerValue);
			curve.SetEntity(entity);
		}

		public static void StoreTagLineId(IndependentTag tag, int lineId)
		{
			// Needs an open transaction. Nothing is stored when the tagged element cannot be
			// found.
			Schema schema = LookupOrCreateSchema(TAG_LINE_ID);
			Entity entity = new Entity(schema);
			entity.Set<string>(schema.GetField("Key"), TAG_LINE_ID.ToStrFormat());
			entity.Set<int>(schema.GetField("Value"), lineId);
			Document doc = tag.Document;
			Element element = doc.GetElement(tag.TaggedLocalElementId);
			if (element != null)
				element.SetEntity(entity);
		}

		/// <summary>
		/// 创建或者获取 此类数据的 schema
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		static Schema LookupOrCreateSchema(Guid guid)
		{
			// Schema "HMep" with a string "Key" and an int "Value", created once per session.
			Schema schema = Schema.Lookup(TAG_LINE_ID);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(TAG_LINE_ID);
				schemaBuilder.SetSchemaName("HMep");
				schemaBuilder.AddSimpleField("Key", typeof(string));
				schemaBuilder.AddSimpleField("Value", typeof(int));
				schemaBuilder.SetReadAccessLevel(Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Public);
				schemaBuilder.SetWriteAccessLevel(Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Public);
				schema = schemaBuilder.Finish();
			}

			return schema;
		}

		#region 清除标注
		/// <summary>
		/// 清楚元素所属的标注
		/// </summary>
		/// <param name="tagHost">标记的宿主元素</param>
		public static void ClearTag(Element tagHost)
		{
			Document doc = tagHost.Document;
			// Deletes every IndependentTag on this host in every view. An open transaction is
			// required.
			var tagList = new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).
				Cast<IndependentTag>().Where(t => t.TaggedLocalElementId == tagHost.Id).Select(t => t.Id).ToList();
			doc.Delete(tagList);
		}

		public static void ClearTag(Element tagHost, BuiltInCategory category)
		{
			Document doc = tagHost.Document;
			// Same as above, but only for tags in the given category.
			var tagList = new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).OfCategory(category).
				Cast<IndependentTag>().Where(t => t.TaggedLocalElementId == tagHost.Id).Select(t => t.Id).ToList();
			doc.Delete(tagList);
		}
		#endregion

		#region 注释族类型
		/// <summary>
		/// 为标注做准备，检查标记族是否存在，并设置好标记个类型
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="symbolName">元素所带的标记样式参数的读取值</param>
		/// <param name="defaultSymbolName">默认标记样式参数的读取值</param>
		/// <param name="familyLibPath">标记族库的路径</param>
		/// <param name="familyName">标记族名称</param>
		/// <param name="tagCategory">需要添加的元素所属的类别（风管，风管附件，管道，管道附件）</param>
		/// <param name="symbol">返回要用到的族类型</param>
		/// <returns></returns>
		public static bool PrepareTagFamily(Document doc, string symbolName, string defaultSymbolName, string familyLibPath,
			  string familyName, BuiltInCategory tagCategory, out FamilySymbol symbol)
		{
			symbol = null;
			//检查标记族是否存在

			FamilySymbol s = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).
				 OfCategory(tagCategory).Cast<FamilySymbol>().Where(x => x.Family.Name == familyName && (x.Name == symbolName || x.Name == defaultSymbolName)).OrderBy(x => x.Name == symbolName ? 0 : 1).FirstOrDefault();
			symbol = s;
			if (s == null)
			{
				LzHostingPort.DialogShow("注释族不存在!");
				return false;
			}

			return true;
		}

		/// <summary>
		/// 仿制标记族 使用标记样式参数的值对族类型的名称和标记的主名称（使用标记样式参数的读取值替换标记中那些忽略大小写后包含和标记类型名字相同的字符串）进行设置
		/// 特别地 读取值为0时 不修改相应的字符串
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="tagStyle">标记的样式参数</param>
		/// <param name="content">标记的内容类型</param>
		/// <returns>成功返回族类型，失败返回 null</returns>
		public static FamilySymbol NewTagSymbol(Document doc, TagStyleWrap tagStyle, int content, string prefix, string rfaLibPath)
		{
			// The symbol name comes from the style's pair for this content value.
			string symbolName = tagStyle.StyleDynalinks.GetPair(content);
			Family family = InsureFamilyExisting(doc, prefix, tagStyle, rfaLibPath);
			if (family == null)
				return null;
			FamilySymbol target = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
				 .FirstOrDefault(s => s.Family.Id == family.Id && s.Name == symbolName);
			return target;
		}


		public static Family InsureFamilyExisting(Document doc, string prefix, TagStyleWrap tagStyle, string familyLibPath)
		{
			string rfaFullPath = string.Empty;
			string newRfaPath = string.Empty;
			string familyName = tagStyle.FamilyName;
			string suffix = string.Empty;

			//根据标记族是否带方向来确定后缀
			if (tagStyle.IsDirectional)
			{
				// DirectionStyle 1 adds ".LH" and 2 adds ".RH". Any other value, or a
				// non-directional style, adds no suffix.
				if (tagStyle.DirectionStyle == 1)
					suffix = ".LH";
				else if (tagStyle.DirectionStyle == 2)
					suffix = ".RH";
			}

			//构造 新标记族名
			string newFamilyName = prefix + familyName + tagStyle.Transforms;
			// CurrentFamilyName is set even when this method goes on to return null.
			tagStyle.CurrentFamilyName = newFamilyName;
			rfaFullPath = familyLibPath + suffix + ".rfa";
			// Replace swaps every occurrence of familyName in the path, including any inside
			// folder names.
			newRfaPath = rfaFullPath.Replace(familyName, newFamilyName);

			var families = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>();

			// find target family with new name
			Family target = families.FirstOrDefault(f => f.Name == newFamilyName);
			// A family that already has the new name is reused as it is.
			if (target != null)
				return target;

			// compare and find hosting family
			Family hosting = families.FirstOrDefault(f => f.Name == familyName);
			if (hosting == null)
				return null;

			return target;
		}


		static void Duplicate(Document doc, TagStyleWrap tagStyle, string originalRfaPath, string newRfaPath, out Family family)
		{
			family = null;
		}
		#endregion

		#endregion

		/// <summary>
		/// 获取元素上所有管段
		/// </summary>
		/// <param name="ele"></param>
		/// <param name="associatedIds"></param>
		public static void Retrieve(Element ele, ref HashSet<ElementId> associatedIds)
		{
			// associatedIds is both the visited set and the result. Each id is added before
			// recursing, so loops in the network end. Recursion depth grows with the length of the
			// connected run.
			Document doc = ele.Document;

			List<ElementId> directAssociatedIds = LzTagClass.RetrieveAssociatedIds(ele);

			foreach (var id in directAssociatedIds)
			{
				if (associatedIds.Contains(id))
					continue;
				associatedIds.Add(id);
				Element directAssociatedEle = doc.GetElement(id);
				if (directAssociatedEle is Connector)
					continue;
				Retrieve(directAssociatedEle, ref associatedIds);
			}
		}

		public static List<ElementId> RetrieveAssociatedIds(Element ele)
		{
			Document doc = ele.Document;

			// Family instances read connectors through MEPModel. Other elements use GetConnectors,
			// and a null set yields an empty list.
			IList<Connector> conns = null;
			if (ele is FamilyInstance)
				conns = ((FamilyInstance)ele).MEPModel.ConnectorManager.Connectors.Cast<Connector>().ToList();
			else
			{
				ConnectorSet connectorSet = ele.GetConnectors();
				if (connectorSet == null)
					return new List<ElementId>();
				ConnectorSetIterator connIterator = connectorSet.ForwardIterator();
				List<Connector> list = new List<Connector>();
				while (connIterator.MoveNext())
				{
					Connector conn = connIterator.Current as Connector;
					list.Add(conn);
				}
				conns = list;
			}

			List<ElementId> eleIds = new List<ElementId>();

			foreach (var conn in conns)
			{
				ConnectorSet connRefSet = conn.AllRefs;
				ConnectorSetIterator connIt = connRefSet.ForwardIterator();
				while (connIt.MoveNext())
				{
					Connector connRef = connIt.Current as Connector;
					// Only references whose type is Curve, End or Physical are kept.
					if (connRef.ConnectorType != ConnectorType.Curve && connRef.ConnectorType != ConnectorType.End && connRef.ConnectorType != ConnectorType.Physical)
						continue;

					ElementId eleId = connRef.Owner.Id;

					// Owners in the linked-model category are skipped, so the walk stays inside
					// this document.
					if (doc.GetElement(eleId).Category.Id.IntegerValue == (int)BuiltInCategory.OST_RvtLinks)
						continue;

					// The same owner can be added once per shared connector; Retrieve removes the
					// duplicates.
					eleIds.Add(eleId);
				}
			}
			return eleIds;
		}

		#region 标注

		#region 画标注
		/// <summary>
		/// 画风管外标注
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="centerLine">风管中心线</param>
		/// <param name="p1">起点</param>
		/// <param name="p2">终点</param>
		/// <param name="matrix">当前视图变换矩阵</param>
		/// <returns></returns>
		public static ElementId DrawTagOutsideLine(Document doc, Line centerLine, XYZ p1, XYZ p2, Transform matrix)
		{
			// Reads origD, so an earlier IsDownOnFloorView call must have set it. This call
			// overwrites origZ.
			if (IsDownOnFloorView(origD))
			{

				// In a floor view both end points are mapped by matrix and a detail line is drawn
				// in the active view.
				XYZ p3 = matrix.OfPoint(p1);
				XYZ p4 = matrix.OfPoint(p2);
				DetailLine line = doc.Create.NewDetailCurve(doc.ActiveView, Line.CreateBound(p3, p4)) as DetailLine;
				if (line != null)
				{
					return line.Id;
				}
			}
			else
			{
				// Otherwise a styled line is made from the mapped centre line's origin and
				// direction.
				Line line = LzTagClass.OfLine(matrix, centerLine);

				DetailLine dtlLine = LzDuctElbowFitting.CreateLineAccordingToStyle(doc, line.Origin, line.Direction);
				if (dtlLine != null)
				{
					return dtlLine.Id;
				}
			}
			// An invalid id means nothing was drawn.
			return ElementId.InvalidElementId;
		}

		/// <summary>
		/// 画风管引出的外标注
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="centerLine">风管中心线</param>
		/// <param name="matrix">当前视图变换矩阵</param>
		/// <returns></returns>
		public static ElementId DrawTagLeaderLine(Document doc, Line centerLine, ref XYZ position, Transform matrix)
		{
			Line line = LzTagClass.OfLine(matrix, centerLine);
			DetailLine dtlLine = LzDuctElbowFitting.CreateLineAccordingToStyle(doc, line.Origin, line.Direction);
			if (dtlLine != null)
			{
				return dtlLine.Id;
			}
			return ElementId.InvalidElementId;
		}

		/// <summary>
		/// 创建一条外标注线
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="point">风管端点</param>
		/// <param name="location"></param>
		/// <param name="dirNormal"></param>
		/// <param name="vectorLead"></param>
		/// <param name="angle">角度</param>
		/// <returns></returns>
		public static ElementId CreateOutsideLine(Document doc, XYZ point, ref XYZ location, out XYZ dirNormal, out XYZ vectorLead, double angle)
		{
			throw new NotSupportedException("目前版本不再支持厂家带有外标注的构件");
		}

		/// <summary>
		/// 创建一条外标注线
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="line">风管中心线</param>
		/// <param name="point">风管端点</param>
		/// <param name="location"></param>
		/// <param name="dirNormal"></param>
		/// <param name="vectorLead"></param>
		/// <param name="angle">如果大于0则为边引出 小于0则为下引出 否则居中引出</param>
		/// <returns></returns>
		public static ElementId CreateOutsideLine(Document doc, Line line, XYZ point, ref XYZ location, out XYZ dirNormal, out XYZ vectorLead, double angle)
		{
			throw new NotSupportedException("目前版本不再支持厂家带有外标注的构件");
		}
		#endregion


		#region 创建标注
		/// <summary>
		/// 为一个元素创建标记
		/// </summary>
		/// <param name="ele"></param>
		/// <param name="symbolUp"></param>
		/// <param name="symbolDown"></param>
		/// <param name="tagStyle"></param>
		/// <param name="start"></param>
		/// <param name="dir"></param>
		/// <param name="clear"></param>
		/// <returns></returns>
		public static Tuple<ElementId, ElementId, ElementId> CreateTagWithBaseLine(Element ele, FamilySymbol symbolUp, FamilySymbol symbolDown, TagStyleWrap tagStyle,
			 XYZ start, XYZ dir, bool clear = true)
		{
			return Tuple.Create(ElementId.InvalidElementId, ElementId.InvalidElementId, ElementId.InvalidElementId);
		}
		#endregion


		/// <summary>
		/// 测量标记的宽度
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		public static double MeasureWidth(IndependentTag tag)
		{
			// The bottom line's length, scaled by FootPerMillimeter.
			Measurement m = Measurement.From(tag);
			MeasurementLine line = m.BottomLine;
			return line.Length * LzConst.FootPerMillimeter;
		}

		public static double Measure(IndependentTag tag, TagStyleWrap tagStyle)
		{
			double height;
			// Style 1 uses only the vertical extent.
			if (tagStyle.TagStyleType == 1)
			{
				height = Measurement.From(tag).VerticalExtent * LzConst.FootPerMillimeter;
			}
			else
			{
				Measurement vtag = Measurement.From(tag);
				double d = vtag.HorizontalExtent * LzConst.FootPerMillimeter;
				double d1 = vtag.VerticalExtent * LzConst.FootPerMillimeter;

				// Worked example after scaling: horizontal 40 and vertical 10 give atan(0.25) =
				// 14.04°. With origZ 0 the difference is under 45, so the axes stay. The height is
				// cos 14.04° × (10 − 14.04/2500 × 40) ≈ 9.48 before the final division. A zero
				// horizontal extent gives 90° rather than an exception; both zero give NaN.
				double originangle = Math.Atan((d1 / d)) * 180 / Math.PI;
				double diff = Math.Abs(origZ - originangle);

				// At 45° or more from origZ, the two extents swap roles.
				if (diff < 45)
				{
					;
				}
				else
				{
					d = vtag.VerticalExtent * LzConst.FootPerMillimeter;
					d1 = vtag.HorizontalExtent * LzConst.FootPerMillimeter;
				}

				double angle = Math.Atan((d1 / d)) * 180 / Math.PI;
				height = Math.Cos(angle / 180 * Math.PI) * (d1 - angle / 2500 * d);
				height = Math.Round(height, 2) / LzConst.FootPerMillimeter;
			}
			return height;
		}
		#endregion

		#region 缩写风管管道类型
		/// <summary>
		/// 缩写风管管道类型
		/// </summary>
		/// <param name="mepCurve"></param>
		public static void AbbreviateSystem(MEPCurve mepCurve)
		{
			string sFirst = "供";
			string sAbbrSytem = "";
			string sTemp = "";
			// Text with no listed prefix gets "供" in front, so "ABC" becomes "供ABC". Set needs an
			// open transaction.
			Parameter parameter = mepCurve.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_ABBREVIATION_PARAM);
			if (parameter != null)
				sTemp = parameter.AsString();
			if (!string.IsNullOrEmpty(sTemp))
			{
				// The checks run in this fixed order, and each one sees the text left by the ones
				// before it. A later match replaces sFirst, so reordering them changes the result.
				if (sTemp.IndexOf("送") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "送";
				}
				if (sTemp.IndexOf("盥") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "盥";
				}
				if (sTemp.IndexOf("盥洗") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "盥洗";
				}
				if (sTemp.IndexOf("供") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "供";
				}
				if (sTemp.IndexOf("回") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "回";
				}
				if (sTemp.IndexOf("废") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "废";
				}
				if (sTemp.IndexOf("雨") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "雨";
				}
				if (sTemp.IndexOf("废水") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "废水";
				}
				else if (sTemp.IndexOf("废气") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "废气";
				}
				if (sTemp.IndexOf("生") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "生";
				}
				if (sTemp.IndexOf("消") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "消";
				}
				if (sTemp.IndexOf("排") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "排";
				}
				if (sTemp.IndexOf("补给") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "补给";
				}
				if (sTemp.IndexOf("雨") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "雨";
				}
				if (sTemp.IndexOf("雨水") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "雨水";
				}
				else if (sTemp.IndexOf("噴") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "噴";
				}
				else if (sTemp.IndexOf("膨") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "膨";
				}
				if (sTemp.IndexOf("給") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "給";
				}
				if (sTemp.IndexOf("冷补") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "冷补";
				}
				else if (sTemp.IndexOf("冷") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "冷";
				}
				if (sTemp.IndexOf("回") == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "回";
				}
				if (sTemp.IndexOf("热")
					 == 0)
				{
					sTemp = sTemp.Remove(0, 1);
					sFirst = "热";
				}
				if (sTemp.IndexOf("通气") == 0)
				{
					sTemp = sTemp.Remove(0, 2);
					sFirst = "通气";
				}
				sAbbrSytem = sFirst + sTemp;
				parameter.Set(sAbbrSytem);
			}
		}
		#endregion

		#region 判断直线方向是否与视口平行或者垂直

		/// <summary>
		/// 当前视图法向
		/// </summary>
		static private XYZ origD;
		/// <summary>
		/// This is static state shared by every caller. It is written only by IsDownOnFloorView and
		/// read by DrawTagOutsideLine and Measure.
		/// </summary>
		static private double origZ;

		public static Line OfLine(Transform matrix, Line line)
		{
			XYZ start = matrix.OfPoint(line.GetEndPoint(0));
			XYZ end = matrix.OfPoint(line.GetEndPoint(1));
			// CreateBound throws when the mapped end points coincide within Revit's tolerance.
			Line line1 = Line.CreateBound(start, end);

			return line1;
		}

		/// <summary>
		/// 当前视图放平并且z朝下的平面画图
		/// </summary>
		/// <param name="vector"></param>
		/// <returns></returns>
		public static bool IsDownOnFloorView(XYZ vector)
		{
			// The angle is in degrees. A vector within 1° of BasisZ counts as a floor view.
			origZ = vector.Angle2D_Cord(XYZ.BasisZ) * 180 / Math.PI;
			origD = vector;

			return (Math.Abs(origZ) < 1.0) ? true : false;
		}

		/// <summary>
		/// 直线方向判断视图是否垂直
		/// </summary>
		/// <param name="line">该直线的方向</param>
		/// <param name="view">被检查的视图</param>
		/// <returns></returns>
		public static bool IsVertialToView(Line line, View view)
		{
			XYZ dir = line.Direction;
			XYZ viewdir = view.ViewDirection;
			XYZ viewright = view.RightDirection;
			XYZ viewupward = view.UpDirection;
			// The angle is in degrees, measured from the right direction about the view direction.
			// True within 1° of 0, 90 or 180.
			var angle = dir.AngleOnPlaneTo(viewright, viewdir) * 180 / Math.PI;
			if (Math.Abs(angle) < 1 || Math.Abs(angle - 180) < 1 || Math.Abs(angle - 90) < 1 || Math.Abs(angle + 90) < 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsVertialToView(MEPCurve mepCurve, View view)
		{
			// The location must be a straight Line; an arc leaves the cast null and throws.
			XYZ dir = ((mepCurve.Location as LocationCurve).Curve as Line).Direction;
			XYZ viewdir = view.ViewDirection;
			XYZ viewright = view.RightDirection;
			XYZ viewupward = view.UpDirection;
			var angle = dir.AngleOnPlaneTo(viewright, viewdir) * 180 / Math.PI;
			if (Math.Abs(angle) < 1 || Math.Abs(angle - 180) < 1 || Math.Abs(angle - 90) < 1 || Math.Abs(angle + 90) < 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsParallel(Line line1, Line line2)
		{
			// Opposite directions also count as parallel, since their cross product is zero too.
			if (line1.Direction.CrossProduct(line2.Direction).IsAlmostEqualTo(XYZ.Zero))
				return true;
			return false;
		}
		#endregion

	}
}
