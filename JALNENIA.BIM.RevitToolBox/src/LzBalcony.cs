/*
 * Builds a balcony in the model as a floor plus walls that act as railings, using user picks and
 * the values on FormDrawBalcony. LzBalcony has three entry points: CreateSimpleBalcony turns three
 * picked points into a rectangle, CreateBalconyByWallOffset offsets the outline of a chain of
 * picked walls, and CreateBalconyByPath closes that wall outline with picked path lines. Each
 * entry point gathers picks through SimpleBalcony or WallOffsetBalcony and stores results in
 * m_FloorCurveArray and m_HandrailCurveArray. It then calls CreatBalcony inside one transaction.
 * Esc during a pick ends quietly; any other exception is shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

using JALNENIA.BIM.RevitCommonLib;

namespace JALNENIA.BIM.RevitToolBox
{
	/// <summary>
	/// The order matters only to FormDrawBalcony.TypeBalcony, which maps each radio button to one
	/// value. The three middle values are the ones handled by the point-pick path.
	/// </summary>
	public enum BalconyType
	{
		偏移墙, 凸阳台, 檐廊式, 凹阳台, 凸边框
	}

	public class LzBalcony
	{
		#region Fields

		private UIDocument m_UiDoc;
		private Autodesk.Revit.DB.Document m_Doc;
		private FormDrawBalcony m_FormDrawBalcony;
		private ControlValidator m_Validator;
		/// <summary>
		/// GetSortedHandRailingCurves fills this with one entry per matched profile edge: the index
		/// of the path curve that matched it.
		/// </summary>
		private int[] m_SortedCurveIDs;
		/// <summary>
		/// These curve arrays are shared state. Each entry point overwrites them before
		/// CreatBalcony reads them. CreateBalconyByPath first stores the picked path lines in the
		/// handrail array, and its profile step later reads them back from there.
		/// </summary>
		private CurveArray m_HandrailCurveArray;
		private CurveArray m_FloorCurveArray;

		#endregion Fields

		#region Constructors

		public LzBalcony(UIDocument uiDoc, FormDrawBalcony form)
		{
			m_UiDoc = uiDoc;
			m_Doc = uiDoc.Document;
			m_FormDrawBalcony = form;
			m_Validator = form.ValidatorTb;
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// 通过拾取三个点创建凸阳台、檐廊式阳台或凹阳台
		/// </summary>
		public void CreateSimpleBalcony(UIApplication uiApp)
		{
			// Re-reads the active document at call time, so a builder created earlier follows a
			// document switch. Without uiApp it keeps the constructor's document.
			if (uiApp != null && uiApp.ActiveUIDocument != null)
			{
				m_UiDoc = uiApp.ActiveUIDocument;
				m_Doc = m_UiDoc.Document;
			}
			try
			{
				SimpleBalcony sb = new SimpleBalcony(m_UiDoc, m_Validator);
				sb.SelectWay();
				CreateSimpleBalcony(m_FormDrawBalcony.TypeBalcony, sb);
			}
			catch (Autodesk.Revit.Exceptions.OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				// Validation messages thrown by the geometry steps, such as coincident points or a
				// zero extension, surface in this dialog.
				TaskDialog.Show("提示", ex.Message);
			}
		}

		private void CreateSimpleBalcony(BalconyType curType, SimpleBalcony sb)
		{
			// For any other kind, the method returns here after the three points were already
			// picked, and nothing is created.
			if (curType != BalconyType.凸阳台 && curType != BalconyType.檐廊式 && curType != BalconyType.凹阳台)
			{
				return;
			}
			GetBCSCurves(sb);
			using (Transaction ts = new Transaction(m_Doc, "创建阳台"))
			{
				ts.Start();
				// CreatBalcony must run inside this open transaction because it adds elements to
				// the document.
				CreatBalcony();
				ts.Commit();
			}
		}

		/// <summary>
		/// 沿选择的墙向外偏移创建阳台
		/// </summary>
		public void CreateBalconyByWallOffset(UIApplication uiApp)
		{
			if (uiApp != null && uiApp.ActiveUIDocument != null)
			{
				m_UiDoc = uiApp.ActiveUIDocument;
				m_Doc = m_UiDoc.Document;
			}
			try
			{
				WallOffsetBalcony wob = new WallOffsetBalcony(m_UiDoc, m_Validator);
				wob.SelectWay();
				GetWallOffSetCurves(wob);
				using (Transaction ts = new Transaction(m_Doc, "创建阳台"))
				{
					ts.Start();
					CreatBalcony();
					ts.Commit();
				}
			}
			catch (Autodesk.Revit.Exceptions.OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				TaskDialog.Show("提示", ex.Message);
			}
		}

		/// <summary>
		/// 沿选择的墙和路径线创建阳台
		/// </summary>
		public void CreateBalconyByPath(UIApplication uiApp)
		{
			if (uiApp != null && uiApp.ActiveUIDocument != null)
			{
				m_UiDoc = uiApp.ActiveUIDocument;
				m_Doc = m_UiDoc.Document;
			}
			try
			{
				WallOffsetBalcony wob = new WallOffsetBalcony(m_UiDoc, m_Validator);
				wob.SelectWay();
				// Any picked element that is not a CurveElement is skipped silently, so the path
				// may end up with fewer lines than were picked.
				IList<Reference> pathReferences = m_UiDoc.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, "请选择阳台的路径线");
				m_HandrailCurveArray = new CurveArray();
				foreach (Reference reference in pathReferences)
				{
					CurveElement curveElement = m_Doc.GetElement(reference) as CurveElement;
					if (curveElement != null)
					{
						m_HandrailCurveArray.Append(curveElement.GeometryCurve);
					}
				}
				// This must follow the loop above. CalculateCurveArrayOfHandrail2 reads the path
				// lines from m_HandrailCurveArray and then replaces that field with the sorted
				// result.
				GetWallOffSetCurves2(wob);
				using (Transaction ts = new Transaction(m_Doc, "创建阳台"))
				{
					ts.Start();
					CreatBalcony();
					ts.Commit();
				}
			}
			catch (Autodesk.Revit.Exceptions.OperationCanceledException)
			{
			}
			catch (Exception ex)
			{
				TaskDialog.Show("提示", ex.Message);
			}
		}

		/// <summary>
		/// 按楼板轮廓创建楼板，按栏杆曲线创建栏杆墙
		/// </summary>
		private ElementSet CreatBalcony()
		{
			ElementSet elementSet = new ElementSet();
			// The floor and walls are placed on the active view's level. For a view without one,
			// the lowest level by elevation is used instead.
			Level level = m_Doc.ActiveView.GenLevel;
			if (level == null)
			{
				level = new FilteredElementCollector(m_Doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).FirstOrDefault();
			}
			if (level == null)
			{
				throw new Exception("文档中没有标高！");
			}
			if (m_FloorCurveArray != null && m_FloorCurveArray.Size > 0)
			{
				FloorType floorType = m_FormDrawBalcony.CurrentSelFloorType;
				// With no floor type selected, the overload without a type is used. The last
				// argument marks the floor as non-structural.
				Floor floor = floorType != null
					? m_Doc.Create.NewFloor(m_FloorCurveArray, floorType, level, false)
					: m_Doc.Create.NewFloor(m_FloorCurveArray, false);
				Parameter offsetParam = floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
				if (offsetParam != null && !offsetParam.IsReadOnly)
				{
					// The read-only check skips the offset instead of failing. FloorOffset is
					// already in feet.
					offsetParam.Set(m_FormDrawBalcony.FloorOffset);
				}
				elementSet.Insert(floor);
			}
			WallType wallType = m_FormDrawBalcony.CurrentSelWallType;
			// With no selected wall type, no railings are made and only the floor is created.
			if (m_HandrailCurveArray != null && wallType != null)
			{
				foreach (Curve curve in m_HandrailCurveArray)
				{
					// Each railing is a separate wall of height HandRailingHeight. Its base is
					// raised by the same FloorOffset as the floor, so it starts at the balcony
					// surface. The two false arguments are flip and structural.
					Wall wall = Wall.Create(m_Doc, curve, wallType.Id, level.Id, m_FormDrawBalcony.HandRailingHeight, m_FormDrawBalcony.FloorOffset, false, false);
					elementSet.Insert(wall);
				}
			}
			return elementSet;
		}

		private void GetBCSCurves(SimpleBalcony sb)
		{
			// All three points come from SimpleBalcony.SelectWay. They stay null only if that
			// method never completed.
			if (sb.StartPoint == null || sb.EndPoint == null || sb.OriPoint == null)
			{
				throw new Exception("阳台边界点选择不完整！");
			}
			GetBCSBalconyCurves(sb.StartPoint, sb.EndPoint, sb.OriPoint);
		}

		/// <summary>
		/// 根据阳台边界的起点、终点和延伸方向点计算楼板轮廓和栏杆曲线
		/// </summary>
		private void GetBCSBalconyCurves(XYZ startPoint, XYZ endPoint, XYZ orientationPoint)
		{
			// ShortCurveTolerance is the shortest line Revit accepts. Lengths at or below it are
			// rejected here, before Line.CreateBound could fail on them.
			double tolerance = m_Doc.Application.ShortCurveTolerance;
			if (startPoint.DistanceTo(endPoint) <= tolerance)
			{
				throw new Exception("阳台边界起点与终点重合！");
			}
			XYZ lineDir = (endPoint - startPoint).Normalize();
			// Example: start (0,0,0), end (10,0,0) and direction point (3,4,0). lineDir is
			// (1,0,0), the foot is (3,0,0) and normal becomes (0,1,0). With the default 500 mm,
			// the outer edge then runs from (0,1.64,0) to (10,1.64,0).
			XYZ foot = GetNewPoint(startPoint, lineDir, orientationPoint);
			// Z is dropped so the offset stays horizontal even when the third point was picked at
			// another height.
			XYZ normal = new XYZ(orientationPoint.X - foot.X, orientationPoint.Y - foot.Y, 0);
			if (normal.GetLength() <= tolerance)
			{
				throw new Exception("阳台延伸方向点不能在阳台边界上！");
			}
			normal = normal.Normalize();
			double offset = m_FormDrawBalcony.ExtendDis;
			if (offset <= tolerance)
			{
				throw new Exception("阳台与墙向外延伸的距离必须大于0！");
			}
			XYZ point3 = startPoint;
			XYZ point4 = endPoint;
			CalculateNewPointByOffset(ref point3, ref point4, normal, offset);

			// The floor loop runs start → end → point4 → point3 → start, a closed rectangle in
			// that order.
			m_FloorCurveArray = new CurveArray();
			m_FloorCurveArray.Append(Line.CreateBound(startPoint, endPoint));
			m_FloorCurveArray.Append(Line.CreateBound(endPoint, point4));
			m_FloorCurveArray.Append(Line.CreateBound(point4, point3));
			m_FloorCurveArray.Append(Line.CreateBound(point3, startPoint));

			// 凸边框 and 偏移墙 never reach here, because CreateSimpleBalcony returns first for them.
			// 凸阳台 takes the default branch.
			switch (m_FormDrawBalcony.TypeBalcony)
			{
				case BalconyType.凹阳台:
					m_HandrailCurveArray = CalculateHandRailingCurvesOfConcaveBalcony(point3, point4, normal);
					break;
				case BalconyType.檐廊式:
					m_HandrailCurveArray = CalculateHandRailingCurvesOfShadeBalcony(startPoint, endPoint, point3, point4, normal, orientationPoint);
					break;
				default:
					m_HandrailCurveArray = CalculateHandRailingCurvesOfBulgyBalcony(startPoint, endPoint, point3, point4, normal);
					break;
			}
		}

		private void CalculateNewPointByOffset(ref XYZ startPoint, ref XYZ endPoint, XYZ normal, double offset)
		{
			// Both points move by the same vector, so the outer edge is parallel to the picked
			// edge and has the same length.
			XYZ offsetVector = normal.Normalize() * offset;
			startPoint = startPoint + offsetVector;
			endPoint = endPoint + offsetVector;
		}

		/// <summary>
		/// 凸阳台：栏杆沿阳台的两侧和外边
		/// </summary>
		private CurveArray CalculateHandRailingCurvesOfBulgyBalcony(XYZ startPoint, XYZ endPoint, XYZ point3, XYZ point4, XYZ normal)
		{
			CurveArray curveArray = new CurveArray();
			curveArray.Append(Line.CreateBound(startPoint, point3));
			curveArray.Append(Line.CreateBound(point3, point4));
			curveArray.Append(Line.CreateBound(point4, endPoint));
			return curveArray;
		}

		/// <summary>
		/// 凹阳台：栏杆只沿阳台外边
		/// </summary>
		private CurveArray CalculateHandRailingCurvesOfConcaveBalcony(XYZ point3, XYZ point4, XYZ normal)
		{
			CurveArray curveArray = new CurveArray();
			curveArray.Append(Line.CreateBound(point3, point4));
			return curveArray;
		}

		/// <summary>
		/// 檐廊式：栏杆沿阳台外边和远离延伸方向点的一侧
		/// </summary>
		private CurveArray CalculateHandRailingCurvesOfShadeBalcony(XYZ startPoint, XYZ endPoint, XYZ point3, XYZ point4, XYZ normal, XYZ orientationPoint)
		{
			CurveArray curveArray = new CurveArray();
			// The side farther from the direction point gets the rail, and a tie counts the start
			// as far. With the example points, start lies 5 from (3,4,0) and end about 8.06, so
			// only point4 → end is railed besides the outer edge.
			bool startIsFar = startPoint.DistanceTo(orientationPoint) >= endPoint.DistanceTo(orientationPoint);
			if (startIsFar)
			{
				curveArray.Append(Line.CreateBound(startPoint, point3));
			}
			curveArray.Append(Line.CreateBound(point3, point4));
			if (!startIsFar)
			{
				curveArray.Append(Line.CreateBound(point4, endPoint));
			}
			return curveArray;
		}

		private void GetWallOffSetCurves2(WallOffsetBalcony wob)
		{
			CurveArray curveArrayOfHandrail;
			CurveArray curveArrayOfFloor;
			XYZ oriNoraml;
			CalculateCurveArrayOfHandrail2(wob, out curveArrayOfHandrail, out curveArrayOfFloor, out oriNoraml);
			m_HandrailCurveArray = curveArrayOfHandrail;
			m_FloorCurveArray = curveArrayOfFloor;
		}

		private void GetWallOffSetCurves(WallOffsetBalcony wob)
		{
			CurveArray curveArrayOfHandrail;
			CurveArray curveArrayOfFloor;
			XYZ oriNoraml;
			CalculateCurveArrayOfHandrail(wob, out curveArrayOfHandrail, out curveArrayOfFloor, out oriNoraml);
			m_HandrailCurveArray = curveArrayOfHandrail;
			m_FloorCurveArray = curveArrayOfFloor;
		}

		/// <summary>
		/// 获取曲线在水平面内指向point1一侧的法向
		/// </summary>
		private XYZ GetOffsetNormal(Curve firstCurve, XYZ point1)
		{
			// Uses the chord between the endpoints, so for an arc this gives the chord's normal,
			// not the tangent normal.
			XYZ start = firstCurve.GetEndPoint(0);
			XYZ direction = (firstCurve.GetEndPoint(1) - start).Normalize();
			XYZ normal = direction.CrossProduct(XYZ.BasisZ).Normalize();
			// A point lying exactly on the line gives a dot product of 0 and keeps direction × Z
			// unchanged.
			if (normal.DotProduct(point1 - start) < 0)
			{
				normal = normal.Negate();
			}
			return normal;
		}

		/// <summary>
		/// 获取曲线起点（或终点）处与normal同侧的水平偏移方向
		/// </summary>
		private XYZ GetOffsetDirection(Curve Curve, XYZ normal, bool isEndPoint = false)
		{
			// ComputeDerivatives with normalized parameter 0 or 1 returns the tangent in BasisX at
			// the start or the end. For a line this matches the chord; for an arc it follows the
			// bend.
			Transform derivatives = Curve.ComputeDerivatives(isEndPoint ? 1.0 : 0.0, true);
			XYZ tangent = derivatives.BasisX.Normalize();
			XYZ direction = tangent.CrossProduct(XYZ.BasisZ).Normalize();
			if (direction.DotProduct(normal) < 0)
			{
				direction = direction.Negate();
			}
			return direction;
		}

		/// <summary>
		/// 由墙的轮廓线和路径线计算楼板轮廓，栏杆沿路径线
		/// </summary>
		private void CalculateCurveArrayOfHandrail2(WallOffsetBalcony wob, out CurveArray curveArrayOfHandrail, out CurveArray curveArrayOfFloor, out XYZ oriNoraml)
		{
			// Both the wall outline and the path lines must be present. The path lines are read
			// from m_HandrailCurveArray, which the caller filled before this call.
			if (wob.SelectedWallCurves == null || wob.SelectedWallCurves.Size == 0 || m_HandrailCurveArray == null || m_HandrailCurveArray.Size == 0)
			{
				throw new Exception("没有获取到墙的轮廓线或路径线！");
			}
			List<Curve> wallCurves = wob.SelectedWallCurves.Cast<Curve>().ToList();
			XYZ chainStart = wallCurves[0].GetEndPoint(0);
			oriNoraml = GetOffsetNormal(wallCurves[0], m_HandrailCurveArray.get_Item(0).Evaluate(0.5, true));

			List<CurveStruct> handCSList = new List<CurveStruct>();
			List<Curve> floorCurves = new List<Curve>(wallCurves);
			foreach (Curve curve in m_HandrailCurveArray)
			{
				handCSList.Add(new CurveStruct { Curve = curve });
				floorCurves.Add(curve);
			}
			// The wall outline and the path lines are chained from the first wall point back to
			// itself. GetProfile closes any gap between a path end and the wall chain with a
			// straight line.
			curveArrayOfFloor = GetProfile(floorCurves, chainStart, chainStart);

			List<CurveStruct> floorCSList = new List<CurveStruct>();
			foreach (Curve curve in curveArrayOfFloor)
			{
				floorCSList.Add(new CurveStruct { Curve = curve });
			}
			// Profile edges are matched back to path lines so the railing list follows the
			// profile's order and direction.
			curveArrayOfHandrail = GetSortedHandRailingCurves(handCSList, floorCSList);
		}

		/// <summary>
		/// 将曲线首尾相接排成从P1开始、到p2结束的轮廓，曲线之间的空隙用直线补齐
		/// </summary>
		private CurveArray GetProfile(List<Curve> curves, XYZ P1, XYZ p2)
		{
			CurveArray profile = new CurveArray();
			double tolerance = m_Doc.Application.ShortCurveTolerance;
			List<Curve> remainCurves = new List<Curve>(curves);
			XYZ curPoint = P1;
			// Greedy chaining: each step takes the remaining curve with an endpoint nearest the
			// current point, flips it if its end is the nearer one, and bridges any gap larger
			// than tolerance with a line. Example from P1 (0,0): A (0,0)-(10,0) joins directly. B
			// (10,3)-(0,3) comes next, so the gap (10,0)-(10,3) is added, then B, then the closing
			// line (0,3)-(0,0), giving four edges.
			while (remainCurves.Count > 0)
			{
				XYZ point = curPoint;
				Curve nextCurve = remainCurves.OrderBy(c => Math.Min(c.GetEndPoint(0).DistanceTo(point), c.GetEndPoint(1).DistanceTo(point))).First();
				remainCurves.Remove(nextCurve);
				XYZ start = nextCurve.GetEndPoint(0);
				XYZ end = nextCurve.GetEndPoint(1);
				if (end.DistanceTo(curPoint) < start.DistanceTo(curPoint))
				{
					start = end;
					end = nextCurve.GetEndPoint(0);
				}
				if (start.DistanceTo(curPoint) > tolerance)
				{
					profile.Append(Line.CreateBound(curPoint, start));
				}
				else
				{
					// Within tolerance the curve is rebuilt from curPoint itself, so consecutive
					// edges share exact endpoints.
					start = curPoint;
				}
				profile.Append(CreateCurve(nextCurve, start, end));
				curPoint = end;
			}
			// Passing the same point as P1 and p2 makes the profile a closed loop.
			if (curPoint.DistanceTo(p2) > tolerance)
			{
				profile.Append(Line.CreateBound(curPoint, p2));
			}
			return profile;
		}

		/// <summary>
		/// 按给定的起终点生成与原曲线同类的曲线
		/// </summary>
		private Curve CreateCurve(Curve curCurve, XYZ curPoint, XYZ nextPoint)
		{
			// Lines are rebuilt exactly between the two points, and arcs are rebuilt through the
			// original midpoint, which keeps their bulge. Other curve types are only reversed or
			// cloned, so their endpoints are not moved onto curPoint.
			if (curCurve is Line)
			{
				return Line.CreateBound(curPoint, nextPoint);
			}
			if (curCurve is Arc)
			{
				return Arc.Create(curPoint, nextPoint, curCurve.Evaluate(0.5, true));
			}
			if (curCurve.GetEndPoint(0).IsAlmostEqualTo(nextPoint))
			{
				return curCurve.CreateReversed();
			}
			return curCurve.Clone();
		}

		/// <summary>
		/// 将墙的轮廓线向外偏移，得到栏杆曲线和楼板轮廓
		/// </summary>
		private void CalculateCurveArrayOfHandrail(WallOffsetBalcony wob, out CurveArray curveArrayOfHandrail, out CurveArray curveArrayOfFloor, out XYZ oriNoraml)
		{
			if (wob.SelectedWallCurves == null || wob.SelectedWallCurves.Size == 0)
			{
				throw new Exception("没有获取到墙的轮廓线！");
			}
			double offset = m_FormDrawBalcony.ExtendDis;
			if (offset <= m_Doc.Application.ShortCurveTolerance)
			{
				throw new Exception("阳台与墙向外延伸的距离必须大于0！");
			}
			List<Curve> wallCurves = wob.SelectedWallCurves.Cast<Curve>().ToList();
			// EndPoint is the point picked on the first wall's face, and StartPoint is its
			// projection onto the wall's location line. This point therefore lies twice as far out
			// on the picked side: StartPoint (0,0,0) and EndPoint (0,0.5,0) give (0,1,0).
			XYZ sidePoint = wob.EndPoint + (wob.EndPoint - wob.StartPoint);
			oriNoraml = GetOffsetNormal(wallCurves[0], sidePoint);
			XYZ firstDir = (wallCurves[0].GetEndPoint(1) - wallCurves[0].GetEndPoint(0)).Normalize();
			// side turns each curve's direction × Z toward the picked side. It is fixed from the
			// first curve, so every curve in the chain must run the same way, as SelectWay builds
			// them.
			double side = firstDir.CrossProduct(XYZ.BasisZ).DotProduct(oriNoraml) >= 0 ? 1.0 : -1.0;

			List<XYZ> offsetPoints = new List<XYZ>();
			XYZ lastNormal = null;
			// There is one offset point per joint plus one at each end. So n wall curves give n+1
			// points, and the railing gets n+2 lines, counting the two returns to the wall.
			foreach (Curve curve in wallCurves)
			{
				XYZ dir = (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
				XYZ normal = dir.CrossProduct(XYZ.BasisZ).Multiply(side);
				XYZ startNormal = GetOffsetDirection(curve, normal);
				if (lastNormal == null)
				{
					// The first point uses the curve's own start, and each later point uses the
					// start of its own curve. This relies on each curve starting where the
					// previous one ended.
					offsetPoints.Add(curve.GetEndPoint(0) + startNormal * offset);
				}
				else
				{
					// Miter: for unit normals n1 and n2, (n1+n2)/(1+n1·n2) projects to exactly 1
					// on each, so the corner sits the offset distance from both edges. At a 90°
					// corner with n1 (0,1,0) and n2 (1,0,0), the denominator is 1 and the miter is
					// (1,1,0), of length √2. Collinear curves give the normal itself. Nearly
					// opposite normals make the denominator about 0, so startNormal alone is used.
					double denominator = 1.0 + lastNormal.DotProduct(startNormal);
					XYZ miter = denominator > 1e-6 ? (lastNormal + startNormal) / denominator : startNormal;
					offsetPoints.Add(curve.GetEndPoint(0) + miter * offset);
				}
				lastNormal = GetOffsetDirection(curve, normal, true);
			}
			Curve lastCurve = wallCurves[wallCurves.Count - 1];
			offsetPoints.Add(lastCurve.GetEndPoint(1) + lastNormal * offset);

			XYZ chainStart = wallCurves[0].GetEndPoint(0);
			XYZ chainEnd = lastCurve.GetEndPoint(1);
			curveArrayOfHandrail = new CurveArray();
			// The first and last lines run back from the offset points to the ends of the wall
			// chain, forming the balcony's two side rails.
			curveArrayOfHandrail.Append(Line.CreateBound(chainStart, offsetPoints[0]));
			for (int i = 0; i < offsetPoints.Count - 1; i++)
			{
				curveArrayOfHandrail.Append(Line.CreateBound(offsetPoints[i], offsetPoints[i + 1]));
			}
			curveArrayOfHandrail.Append(Line.CreateBound(offsetPoints[offsetPoints.Count - 1], chainEnd));

			List<Curve> floorCurves = new List<Curve>(wallCurves);
			foreach (Curve curve in curveArrayOfHandrail)
			{
				floorCurves.Add(curve);
			}
			// The floor is the wall outline plus every railing line, closed into a loop from the
			// chain start.
			curveArrayOfFloor = GetProfile(floorCurves, chainStart, chainStart);
		}

		/// <summary>
		/// 获取point2在过seledStartPoint、方向为vecUnit的直线上的投影点
		/// </summary>
		private XYZ GetNewPoint(XYZ seledStartPoint, XYZ vecUnit, XYZ point2)
		{
			XYZ unit = vecUnit.Normalize();
			// Projects point2 onto the line. With start (0,0,0), unit (1,0,0) and point2 (3,4,0),
			// the dot product is 3 and the result is (3,0,0).
			return seledStartPoint + unit * unit.DotProduct(point2 - seledStartPoint);
		}

		/// <summary>
		/// 按楼板轮廓的顺序排列栏杆曲线
		/// </summary>
		private CurveArray GetSortedHandRailingCurves(List<CurveStruct> handCSList, List<CurveStruct> floorCSList)
		{
			CurveArray curveArray = new CurveArray();
			List<int> sortedIds = new List<int>();
			// Walks the profile in order and, for each edge, takes the first path curve with the
			// same two endpoints in either direction. The profile's copy of the edge is appended,
			// so the result keeps the profile's direction. Path curves whose endpoints match no
			// edge are left out.
			foreach (CurveStruct floorCS in floorCSList)
			{
				XYZ floorStart = floorCS.Curve.GetEndPoint(0);
				XYZ floorEnd = floorCS.Curve.GetEndPoint(1);
				for (int i = 0; i < handCSList.Count; i++)
				{
					XYZ handStart = handCSList[i].Curve.GetEndPoint(0);
					XYZ handEnd = handCSList[i].Curve.GetEndPoint(1);
					if ((floorStart.IsAlmostEqualTo(handStart) && floorEnd.IsAlmostEqualTo(handEnd)) || (floorStart.IsAlmostEqualTo(handEnd) && floorEnd.IsAlmostEqualTo(handStart)))
					{
						curveArray.Append(floorCS.Curve);
						sortedIds.Add(i);
						break;
					}
				}
			}
			m_SortedCurveIDs = sortedIds.ToArray();
			return curveArray;
		}

		#endregion Methods
	}

	/// <summary>
	/// Collects the three points for a point-based balcony: the edge start, the edge end, and then
	/// a point on the side the balcony extends toward.
	/// </summary>
	public class SimpleBalcony
	{
		#region Fields

		private XYZ m_StartPoint;
		private XYZ m_EndPoint;
		private XYZ m_OriPoint;
		private UIDocument m_UiDoc;
		private ControlValidator m_Validator;

		#endregion Fields

		#region Constructors

		public SimpleBalcony(UIDocument uiDoc, ControlValidator cv)
		{
			m_UiDoc = uiDoc;
			m_Validator = cv;
		}

		#endregion Constructors

		#region Properties

		public XYZ StartPoint
		{
			get { return m_StartPoint; }
		}

		public XYZ EndPoint
		{
			get { return m_EndPoint; }
		}

		public XYZ OriPoint
		{
			get { return m_OriPoint; }
		}

		#endregion Properties

		#region Methods

		public void SelectWay()
		{
			// The points are picked in this order. Pressing Esc at any of them throws
			// OperationCanceledException, which CreateSimpleBalcony swallows.
			m_StartPoint = m_UiDoc.Selection.PickPoint("选择阳台边界起点");
			m_EndPoint = m_UiDoc.Selection.PickPoint("选择阳台边界终点");
			m_OriPoint = m_UiDoc.Selection.PickPoint("选择阳台延伸方向");
		}

		#endregion Methods
	}

	/// <summary>
	/// Lets the user pick a face on one wall and then a connected set of walls. It turns them into
	/// the outline of that wall chain along the picked side, stored as end-to-end lines in
	/// SelectedWallCurves.
	/// </summary>
	public class WallOffsetBalcony
	{
		#region Fields

		private UIDocument m_UiDoc;
		private Autodesk.Revit.DB.Document m_Doc;
		private ControlValidator m_Validator;
		private XYZ m_StartPoint = null;
		private XYZ m_EndPoint = null;
		/// <summary>
		/// Stays null until SelectWay succeeds.
		/// </summary>
		private CurveArray m_SeledWallCurves = null;

		#endregion Fields

		#region Constructors

		public WallOffsetBalcony(UIDocument uiDoc, ControlValidator cv)
		{
			m_UiDoc = uiDoc;
			m_Doc = uiDoc.Document;
			m_Validator = cv;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// 第一个墙中心线上离拾取点最近的点
		/// </summary>
		public XYZ StartPoint
		{
			get { return m_StartPoint; }
		}

		/// <summary>
		/// 第一个墙面上的拾取点
		/// </summary>
		public XYZ EndPoint
		{
			get { return m_EndPoint; }
		}

		public CurveArray SelectedWallCurves
		{
			get { return m_SeledWallCurves; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// 选择墙面上的一个点确定阳台所在的一侧，再选择一组相连的墙，获取墙链在这一侧的轮廓线
		/// </summary>
		public void SelectWay()
		{
			Reference refenceOfPointOnWall = null;
			try
			{
				refenceOfPointOnWall = m_UiDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Face, "请选择一个墙，以指定要在其上绘制的样条曲线的平面");
			}
			catch { }
			Wall wall = null;
			CurveArray curveArray = new CurveArray();
			if (!PointIsOnWall(refenceOfPointOnWall, out wall))
			{
				throw new Exception("副手参照点扫描失败，请有经验的技术员设置目标选择框。");
			}
			Curve firstLocation = (wall.Location as LocationCurve).Curve;
			// If no point was picked, the fallback is the wall's midpoint moved half the wall
			// width along Orientation.
			m_EndPoint = refenceOfPointOnWall.GlobalPoint ?? firstLocation.Evaluate(0.5, true) + wall.Orientation * (wall.Width / 2.0);
			m_StartPoint = firstLocation.Project(m_EndPoint).XYZPoint;
			try
			{
				// Repeats the element pick until the walls form a chain. Each invalid pick shows a
				// dialog and asks again; a cancel or any other exception ends the loop.
				while (true)
				{
					IList<Reference> refenceList = m_UiDoc.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, new WallS.SelectionFilterWall(), "请选择目标区域的一组墙内侧边缘线。");
					int firstWallId = wall.Id.IntegerValue;
					IEnumerable<Element> enumerable = from e in refenceList
													  select this.m_Doc.GetElement(e);
					List<Wall> list = enumerable.OfType<Wall>().ToList<Wall>();
					// The face-picked wall is removed from this set so it serves only as the
					// chain's first link.
					List<Wall> list2 = (from e in list
										where e.Id.IntegerValue != firstWallId
										select e).ToList<Wall>();
					bool flag = false;
					int i;
					// Every other wall must touch the first wall, or another picked wall, at an
					// end or a midpoint. Any loose wall restarts the pick.
					for (i = 0; i < list2.Count; i++)
					{
						if (!this.WallsIsNeighboring(wall, list2[i], refenceList, out curveArray))
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						TaskDialog.Show("提示", "请检查您选择的墙是否符合命令使用规则！");
						continue;
					}

					// 第一个墙取拾取点所在一侧的轮廓线，方向指向与之相连的墙
					CurveArray firstCurves = this.GetInnerAndOutCurveOfWall(wall);
					// Of the first wall's two face lines, the one nearer the picked point is kept,
					// and this fixes the balcony side.
					Curve frontCurve = firstCurves.get_Item(0).Distance(m_EndPoint) <= firstCurves.get_Item(1).Distance(m_EndPoint) ? firstCurves.get_Item(0) : firstCurves.get_Item(1);
					Wall nextWall = list2.FirstOrDefault(w => this.WallIsOnPoint(wall, w, refenceList));
					if (nextWall != null)
					{
						Curve nextLocation = (nextWall.Location as LocationCurve).Curve;
						// The curve is reversed so that it ends at the joint with the next wall.
						// The chain then always runs away from the first wall.
						if (nextLocation.Distance(frontCurve.GetEndPoint(0)) < nextLocation.Distance(frontCurve.GetEndPoint(1)))
						{
							frontCurve = frontCurve.CreateReversed();
						}
					}
					curveArray = new CurveArray();
					curveArray.Append(frontCurve);

					// 依次接上相连的墙
					List<Wall> remainWalls = new List<Wall>(list2);
					Wall curWall = wall;
					bool broken = false;
					// Each pass appends the remaining wall that touches the current one. If none
					// does, the chain is broken and the pick restarts.
					while (remainWalls.Count > 0)
					{
						Wall secondWall = remainWalls.FirstOrDefault(w => this.WallIsOnPoint(curWall, w, refenceList));
						if (secondWall == null)
						{
							broken = true;
							break;
						}
						curveArray = this.DelSeconWalldBackCurve(secondWall, curveArray);
						remainWalls.Remove(secondWall);
						curWall = secondWall;
					}
					if (broken)
					{
						TaskDialog.Show("提示", "请检查您选择的墙是否符合命令使用规则！");
						continue;
					}
					// Collinear neighbours produced by the joins are merged before the outline is
					// stored.
					m_SeledWallCurves = this.CombinationCurveArray(curveArray);
					break;
				}
			}
			catch (Autodesk.Revit.Exceptions.OperationCanceledException)
			{
				// A cancel passes through to the caller. Any other error is shown here and
				// replaced with a generic message, so the caller shows a second dialog with that
				// message.
				throw;
			}
			catch (Exception ex)
			{
				TaskDialog.Show("提示", ex.Message);
				throw new Exception("请检查您选择的墙是否符合命令使用规则！");
			}
		}

		/// <summary>
		/// 判断选中的是否是一个墙
		/// </summary>
		/// <param name="refence"></param>
		/// <param name="outWall"></param>
		/// <returns></returns>
		private bool PointIsOnWall(Reference refence, out Wall outWall)
		{
			outWall = null;
			if (refence == null)
			{
				return false;
			}
			Wall seledWall = m_Doc.GetElement(refence) as Wall;
			outWall = seledWall;
			// outWall is still set when the element is a wall without a location curve, even
			// though the result is false.
			return seledWall != null && seledWall.Location is LocationCurve;
		}

		/// <summary>
		/// 验证一个点是否为曲线的端点或中点
		/// </summary>
		/// <param name="point"></param>
		/// <param name="curve"></param>
		/// <returns></returns>
		private static bool PointOnCurve(XYZ point, Curve curve)
		{
			// Only the ends and the midpoint count, so walls meeting at any other interior point
			// are not treated as joined.
			return point.IsAlmostEqualTo(curve.GetEndPoint(0)) || point.IsAlmostEqualTo(curve.GetEndPoint(1)) || point.IsAlmostEqualTo(curve.Evaluate(0.5, true));
		}

		/// <summary>
		/// 获取一个墙的内侧和外侧曲线，第一个为内侧曲线
		/// </summary>
		/// <param name="wall"></param>
		/// <returns></returns>
		private CurveArray GetInnerAndOutCurveOfWall(Wall wall)
		{
			// Index 0 is the side opposite Orientation and index 1 the Orientation side, each half
			// the width from the location line. A curved wall is reduced to its straight chord. If
			// building either line fails, a dialog is shown and a partial or empty array is
			// returned.
			CurveArray curveArray2 = new CurveArray();
			try
			{
				Curve location = (wall.Location as LocationCurve).Curve;
				XYZ offset = wall.Orientation.Normalize().Multiply(wall.Width / 2.0);
				Line centerLine = Line.CreateBound(location.GetEndPoint(0), location.GetEndPoint(1));
				curveArray2.Append(centerLine.CreateTransformed(Transform.CreateTranslation(offset.Negate())));
				curveArray2.Append(centerLine.CreateTransformed(Transform.CreateTranslation(offset)));
			}
			catch (Exception ex)
			{
				TaskDialog.Show("提示", "获取墙的边线失败，错误提示：" + ex.Message);
			}
			return curveArray2;
		}

		/// <summary>
		/// 判断两个墙是否在端点处相连，并返回第二个墙的内外两侧曲线
		/// </summary>
		/// <param name="refenceList"></param>
		/// <param name="firstWall"></param>
		/// <param name="secondWall"></param>
		/// <param name="outCurveArray"></param>
		/// <returns></returns>
		private bool WallsIsNeighbor(IList<Reference> refenceList, Wall firstWall, Wall secondWall, out CurveArray outCurveArray)
		{
			// The second wall's face lines are computed whether or not the walls touch.
			outCurveArray = this.GetInnerAndOutCurveOfWall(secondWall);
			return this.WallIsOnPoint(firstWall, secondWall, refenceList);
		}

		/// <summary>
		/// 判断第二个墙是否与第一个墙或其它选中的墙相连
		/// </summary>
		/// <param name="firstWall"></param>
		/// <param name="secondWall"></param>
		/// <param name="refenceList"></param>
		/// <param name="outCurveArray"></param>
		/// <returns></returns>
		private bool WallsIsNeighboring(Wall firstWall, Wall secondWall, IList<Reference> refenceList, out CurveArray outCurveArray)
		{
			if (this.WallsIsNeighbor(refenceList, firstWall, secondWall, out outCurveArray))
			{
				return true;
			}
			// Falls back to any other picked wall, so a wall that joins the chain further along
			// still passes this check.
			List<Wall> list = (from e in refenceList
							   select m_Doc.GetElement(e) as Wall).Where(w => w != null).ToList<Wall>();
			foreach (Wall wall in list)
			{
				if (wall.Id.IntegerValue != secondWall.Id.IntegerValue && wall.Id.IntegerValue != firstWall.Id.IntegerValue && this.WallIsOnPoint(wall, secondWall, refenceList))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 去掉第二个墙的背侧曲线，将同一侧的曲线与已排好的曲线相接
		/// </summary>
		/// <param name="secondWall"></param>
		/// <param name="sortedCurveArray"></param>
		/// <returns></returns>
		private CurveArray DelSeconWalldBackCurve(Wall secondWall, CurveArray sortedCurveArray)
		{
			CurveArray curveArray = new CurveArray(); // 墙的新曲线集合
			double tolerance = m_Doc.Application.ShortCurveTolerance;
			Curve lastCurve = sortedCurveArray.get_Item(sortedCurveArray.Size - 1);
			XYZ lastStart = lastCurve.GetEndPoint(0);
			XYZ lastEnd = lastCurve.GetEndPoint(1);
			XYZ lastDir = (lastEnd - lastStart).Normalize();

			// 第二个墙靠近已排好曲线末端的端点作为起点
			Curve location = (secondWall.Location as LocationCurve).Curve;
			// The second wall's end nearer the last outline point is taken as the joint (vertex),
			// and secondDir points away from it.
			XYZ vertex = location.GetEndPoint(0);
			XYZ farPoint = location.GetEndPoint(1);
			if (farPoint.DistanceTo(lastEnd) < vertex.DistanceTo(lastEnd))
			{
				vertex = location.GetEndPoint(1);
				farPoint = location.GetEndPoint(0);
			}
			XYZ secondDir = (farPoint - vertex).Normalize();

			// 已排好的曲线位于墙链的哪一侧
			XYZ foot = lastStart + lastDir * lastDir.DotProduct(vertex - lastStart);
			// foot - vertex points from the joint toward the outline's line. Its sign against
			// lastDir × Z tells which side of the travel direction the outline is on, and the same
			// side is then taken along the second wall.
			double side = (foot - vertex).DotProduct(lastDir.CrossProduct(XYZ.BasisZ)) >= 0 ? 1.0 : -1.0;
			XYZ secondNormal = secondDir.CrossProduct(XYZ.BasisZ).Multiply(side);

			// 保留同一侧的曲线
			XYZ locationMiddle = (vertex + farPoint) / 2.0;
			Curve frontCurve = null;
			foreach (Curve curve in this.GetInnerAndOutCurveOfWall(secondWall))
			{
				// Keeps the face line whose midpoint lies on that side of the wall's location
				// midpoint.
				if ((curve.Evaluate(0.5, true) - locationMiddle).DotProduct(secondNormal) > 0)
				{
					frontCurve = curve;
				}
			}
			if (frontCurve == null)
			{
				throw new Exception("无法获取墙的轮廓线，请检查！");
			}
			XYZ frontStart = frontCurve.GetEndPoint(0);
			XYZ frontEnd = frontCurve.GetEndPoint(1);
			if (frontStart.DistanceTo(vertex) > frontEnd.DistanceTo(vertex))
			{
				XYZ temp = frontStart;
				frontStart = frontEnd;
				frontEnd = temp;
			}

			// Every earlier curve is copied unchanged; only the last one is trimmed or kept below.
			for (int i = 0; i < sortedCurveArray.Size - 1; i++)
			{
				curveArray.Append(sortedCurveArray.get_Item(i));
			}

			// Worked case: last line (0,1,0)-(10,1,0), second wall from (10,0,0) to (10,10,0),
			// width 2. side is -1, so the face line at x = 9, running (9,0,0)-(9,10,0), is kept.
			// The denominator is 1, t is 9 and the corner is (9,1,0). The last line becomes
			// (0,1,0)-(9,1,0) and the new edge is (9,1,0)-(9,10,0).
			double denominator = lastDir.CrossProduct(secondDir).Z;
			if (Math.Abs(denominator) > 1e-9)
			{
				// 两条轮廓线所在直线的交点
				double t = (frontStart - lastStart).CrossProduct(secondDir).Z / denominator;
				XYZ corner = lastStart + lastDir * t;
				curveArray.Append(Line.CreateBound(lastStart, corner));
				curveArray.Append(Line.CreateBound(corner, frontEnd));
			}
			else
			{
				// For parallel walls, the last line is kept whole, bridged to the new face line if
				// the two are apart, and the new face line is appended.
				curveArray.Append(lastCurve);
				if (lastEnd.DistanceTo(frontStart) > tolerance)
				{
					curveArray.Append(Line.CreateBound(lastEnd, frontStart));
				}
				curveArray.Append(Line.CreateBound(frontStart, frontEnd));
			}
			return curveArray;
		}

		/// <summary>
		/// 合并首尾相接且共线的曲线
		/// </summary>
		/// <param name="curveArray"></param>
		/// <returns></returns>
		private CurveArray CombinationCurveArray(CurveArray curveArray)
		{
			CurveArray curveArray2 = new CurveArray();
			// Empty input returns an empty array instead of reading item 0.
			if (curveArray.Size == 0)
			{
				return curveArray2;
			}
			XYZ start = curveArray.get_Item(0).GetEndPoint(0);
			XYZ end = curveArray.get_Item(0).GetEndPoint(1);
			// Merges runs where the next curve continues in the same direction from the current
			// end: (0,0,0)-(5,0,0) followed by (5,0,0)-(9,0,0) becomes (0,0,0)-(9,0,0). Every
			// output item is a straight line between its run's ends.
			for (int i = 1; i < curveArray.Size; i++)
			{
				Curve item = curveArray.get_Item(i);
				XYZ dir1 = (end - start).Normalize();
				XYZ dir2 = (item.GetEndPoint(1) - item.GetEndPoint(0)).Normalize();
				if (dir1.IsAlmostEqualTo(dir2) && end.IsAlmostEqualTo(item.GetEndPoint(0)))
				{
					end = item.GetEndPoint(1);
					continue;
				}
				curveArray2.Append(Line.CreateBound(start, end));
				start = item.GetEndPoint(0);
				end = item.GetEndPoint(1);
			}
			curveArray2.Append(Line.CreateBound(start, end));
			return curveArray2;
		}

		/// <summary>
		/// 判断第二个墙是否为选中的墙，且与第一个墙在端点处相连
		/// </summary>
		/// <param name="firstWall"></param>
		/// <param name="secondWall"></param>
		/// <param name="refenceList"></param>
		/// <returns></returns>
		private bool WallIsOnPoint(Wall firstWall, Wall secondWall, IList<Reference> refenceList)
		{
			if (secondWall.Id.IntegerValue == firstWall.Id.IntegerValue)
			{
				return false;
			}
			// The second wall must be among the picked references; a wall outside the picked set
			// never counts as joined.
			if (!refenceList.Any(e => e.ElementId.IntegerValue == secondWall.Id.IntegerValue))
			{
				return false;
			}
			LocationCurve firstLocation = firstWall.Location as LocationCurve;
			LocationCurve secondLocation = secondWall.Location as LocationCurve;
			if (firstLocation == null || secondLocation == null)
			{
				return false;
			}
			Curve firstCurve = firstLocation.Curve;
			Curve secondCurve = secondLocation.Curve;
			// The test runs both ways, so a wall whose end meets the other wall's midpoint, a T at
			// the middle, counts as joined.
			return PointOnCurve(secondCurve.GetEndPoint(0), firstCurve) || PointOnCurve(secondCurve.GetEndPoint(1), firstCurve)
				|| PointOnCurve(firstCurve.GetEndPoint(0), secondCurve) || PointOnCurve(firstCurve.GetEndPoint(1), secondCurve);
		}
		#endregion Methods

	}
}
