using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.ApplicationServices;


using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using ComLib.BC;
using Schema = Autodesk.Revit.DB.ExtensibleStorage.Schema;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
	public class LzSprinkleRangeCheckClass
	{
		/// <summary>
		/// This GUID is both the extensible-storage schema id and the GUID of the parameter that
		/// IsMarkObject and the IsRiskLevel checks read. Changing it affects both at once.
		/// </summary>
		static readonly Guid RISK_LEVEL = new Guid("3A127515-FF34-4B25-8A4E-60B8D4AAA60C");
		Document m_doc = null;

		public LzSprinkleRangeCheckClass(Document doc)
		{
			m_doc = doc;
		}

		/// <summary>
		/// 画喷淋辐射传感器的保护范围
		/// </summary>
		/// <param name="sprinklers"></param>
		/// <param name="radius">单位：英尺(ft)</param>
		public void DrawCheckArea(IEnumerable<FamilyInstance> sprinklers, double radius, string riskLevel)
		{
			// Returns before opening a transaction when the region type is missing, so nothing is
			// drawn.
			FilledRegionType type = GetFilledRegionType4Check();
			if (type == null)
				return;
			using (Transaction trans = new Transaction(m_doc, "画辐射传感器范围"))
			{
				trans.Start();
				foreach (var s in sprinklers)
				{
					XYZ location = s.GetLocation2();
					// Each sprinkler gets its own one-loop region, so each circle can later be
					// deleted on its own.
					List<CurveLoop> curveLoops = new List<CurveLoop>(1);
					CurveLoop loop = new CurveLoop();
					// The circle is two half arcs meeting end to end so the loop closes. The
					// radius is in feet: 7.5 gives a circle 15 ft across, centred on the
					// sprinkler's location.
					loop.Append(Arc.Create(location, radius, 0, Math.PI, XYZ.BasisX, XYZ.BasisY));
					loop.Append(Arc.Create(location, radius, Math.PI, 2 * Math.PI, XYZ.BasisX, XYZ.BasisY));
					curveLoops.Add(loop);

					// Regions are placed in the active view only.
					FilledRegion fr = FilledRegion.Create(m_doc, type.Id, m_doc.ActiveView.Id, curveLoops);
					if (fr == null)
						continue;
					// Stores the risk level on the region, so ClearCheckCircle(string) can find it
					// by level later.
					StoreRiskLevel(fr, riskLevel);
				}

				// All regions commit together. An exception before this line disposes the
				// uncommitted transaction, which rolls back every region drawn in the call.
				trans.Commit();
			}
		}

		FilledRegionType GetFilledRegionType4Check()
		{
			// The region type is looked up by name with colour components 200, 30, 255.
			return m_doc.FindFilledRegionType("保护范围", 200, 30, 255);
		}


		/// <summary>
		/// 清除显示的喷淋辐射传感器范围
		/// </summary>
		public void ClearCheckCircle()
		{
			Dictionary<Element, Element> pairs = new Dictionary<Element, Element>();
			var type = GetFilledRegionType4Check();
			if (type == null)
				return;
			// Only regions whose RISK_LEVEL parameter reads "MarkObject" are candidates. The query
			// is lazy and runs again for each sprinkler in the inner loop.
			var frs = new FilteredElementCollector(m_doc).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().Where(IsMarkObject);
			var sprinklers = new FilteredElementCollector(m_doc).OfCategoryId(new ElementId(-2008114)).WhereElementIsNotElementType();
			foreach (Element e in sprinklers)
			{
				XYZ p = GetSprinklerLocation(e as FamilyInstance);
				foreach (FilledRegion fr in frs)
				{
					Parameter para = fr.get_Parameter(new Guid("33b6ac2a-23bf-4e91-a9dd-f57b9dd3eb2b"));
					// The centre parameter text is split on ';' and each piece is parsed to an XYZ
					// before Join combines them. A match uses IsAlmostEqualTo's default tolerance.
					XYZ center = para.AsValueString().Split(';').Join(i => Converter.StringToXYZ(i));
					if (center.IsAlmostEqualTo(p))
					{
						pairs[fr] = fr;
					}
				}
			}

			// Deletion waits until all matching is done, so the collectors are not enumerated
			// while elements are being removed.
			using (Transaction trans = new Transaction(m_doc, "清除喷淋辐射感应器范围"))
			{
				trans.Start();
				foreach (var kvp in pairs)
				{
					m_doc.Delete(kvp.Value.Id);
				}
				trans.Commit();
			}
		}

		/// <summary>
		/// Removes regions stored with this level, plus regions centred on sprinklers whose own
		/// stored level is the same.
		/// </summary>
		public void ClearCheckCircle(string riskLevel)
		{
			Dictionary<Element, List<Element>> pairs = new Dictionary<Element, List<Element>>();
			var frList = new FilteredElementCollector(m_doc).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().Where(IsMarkObject);
			if (frList == null)
				return;
			List<Element> inList = new List<Element>();
			foreach (var element in frList)
			{
				string strLevel = LzSprinkleRangeCheckClass.RetrieveRiskLevel(element);
				// Regions with no stored level are never removed by this overload.
				if (string.IsNullOrWhiteSpace(strLevel))
					continue;
				if (strLevel == riskLevel)
				{
					inList.Add(element);
				}
			}

			var sprinklers = new FilteredElementCollector(m_doc).OfCategoryId(new ElementId(-2008114)).WhereElementIsNotElementType();
			foreach (Element e in sprinklers)
			{
				string strLevel = LzSprinkleRangeCheckClass.RetrieveRiskLevel(e);
				if (string.IsNullOrWhiteSpace(strLevel))
					continue;
				if (strLevel != riskLevel)
					continue;

				XYZ p = GetSprinklerLocation(e as FamilyInstance);
				foreach (FilledRegion fr in frList)
				{
					Parameter para = fr.get_Parameter(new Guid("33b6ac2a-23bf-4e91-a9dd-f57b9dd3eb2b"));
					XYZ center = para.AsValueString().Split(';').Join(i => Converter.StringToXYZ(i));
					if (center.IsAlmostEqualTo(p))
					{
						// One sprinkler can collect several regions that share its centre.
						if (pairs.ContainsKey(e))
						{
							List<Element> outList = pairs[e];
							outList.Add(fr);
							pairs[e] = outList;
						}
						else
						{
							List<Element> outList = new List<Element>();
							outList.Add(fr);
							pairs.Add(e, outList);
						}
					}
				}
			}

			using (Transaction trans = new Transaction(m_doc, "清除喷淋辐射感应器范围"))
			{
				trans.Start();
				HashSet<ElementId> ids = new HashSet<ElementId>(inList.Select(e => e.Id));
				foreach (var v in pairs.Values)
					ids.UnionWith(v.Select(x => x.Id));
				m_doc.Delete(ids.ToList());
				trans.Commit();
			}
		}

		/// <summary>
		/// 创建或者获取 此类数据的 schema
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		static Schema LookupOrCreateSchema(Guid guid)
		{
			// Schemas are kept per session. This creates it once with a single string field
			// "RiskLevel", readable and writable by anyone.
			Autodesk.Revit.DB.ExtensibleStorage.Schema schema = Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(RISK_LEVEL);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(RISK_LEVEL);
				schemaBuilder.SetSchemaName("SRangeCategory");
				schemaBuilder.AddSimpleField("RiskLevel", typeof(string));
				schemaBuilder.SetReadAccessLevel(Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Public);
				schemaBuilder.SetWriteAccessLevel(Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Public);
				schema = schemaBuilder.Finish();
			}

			return schema;
		}

		/// <summary>
		/// SetEntity needs an open transaction, and it replaces any earlier entity of this schema
		/// on the host.
		/// </summary>
		public static void StoreRiskLevel(Element host, string riskLevel)
		{
			Autodesk.Revit.DB.ExtensibleStorage.Schema schema = LookupOrCreateSchema(RISK_LEVEL);
			Entity entiy = new Entity(schema);
			entiy.Set<string>(schema.GetField("RiskLevel"), riskLevel);
			host.SetEntity(entiy);
		}

		/// <summary>
		/// Returns an empty string when the host has no valid entity, so callers treat empty or
		/// blank as "no level".
		/// </summary>
		public static string RetrieveRiskLevel(Element host)
		{
			Autodesk.Revit.DB.ExtensibleStorage.Schema schema = LookupOrCreateSchema(RISK_LEVEL);
			Entity entiy = host.GetEntity(schema);
			if (entiy == null || !entiy.IsValid())
				return string.Empty;
			string value = entiy.Get<string>(schema.GetField("RiskLevel"));
			return value;
		}

		static XYZ GetSprinklerLocation(FamilyInstance s)
		{
			return s.GetLocation2();
		}

		static bool IsRiskLevel2(FilledRegionType t)
		{
			// Compares the display text of the type's RISK_LEVEL parameter with a single digit.
			return t.get_Parameter(RISK_LEVEL).AsValueString() == "2";
		}

		static bool IsRiskLevel3(FilledRegionType t)
		{
			return t.get_Parameter(RISK_LEVEL).AsValueString() == "3";
		}

		static bool IsRiskLevel4(FilledRegionType t)
		{
			return t.get_Parameter(RISK_LEVEL).AsValueString() == "4";
		}

		static bool IsRiskLevel5(FilledRegionType t)
		{
			return t.get_Parameter(RISK_LEVEL).AsValueString() == "5";
		}

		static bool IsRiskLevel6(FilledRegionType t)
		{
			return t.get_Parameter(RISK_LEVEL).AsValueString() == "6";
		}

		static bool IsCenterParameter(Parameter p)
		{
			return p.GUID.ToString() == "33b6ac2a-23bf-4e91-a9dd-f57b9dd3eb2b";
		}

		static bool IsTitleGroupParameter(Parameter p)
		{
			return p.Definition.ParameterGroup == BuiltInParameterGroup.PG_TITLE;
		}

		/// <summary>
		/// Regions without the parameter are excluded instead of throwing.
		/// </summary>
		static bool IsMarkObject(FilledRegion fr)
		{
			Parameter para = fr.get_Parameter(RISK_LEVEL);
			return (para != null && para.AsValueString() == "MarkObject");
		}

		static ElementId BuildCenterElement(FilledRegion fr)
		{
			// Builds an element from the point text stored in the centre parameter, split on ';'.
			return fr.get_Parameter(new Guid("33b6ac2a-23bf-4e91-a9dd-f57b9dd3eb2b")).AsString().Split(';')
											.Join(i => Converter.StringToXYZ(i))
											.Build(fr.Document);
		}

		static ElementId BuildReferenceElement(FilledRegion fr)
		{
			return fr.get_Parameter(new Guid("45f14f2f-ec5d-4c77-8076-03b81f3fdf81")).AsString().Split(';')
											.Join(i => Converter.StringToXYZ(i))
											.Build(fr.Document);
		}



	}
}
