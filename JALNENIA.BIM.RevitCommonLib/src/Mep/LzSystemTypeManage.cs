using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using System.Collections;
using Autodesk.Revit.ApplicationServices;
using ComLib.Lang.Extend;
using System.Windows.Forms;
using System.Windows;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System.Drawing;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
	/// <summary>
	/// Queries and batch-creates duct and pipe system types in the document of the given
	/// UIDocument.
	/// </summary>
	public class LzSystemTypeManage
	{
		private UIDocument m_uidoc = null;
		private Document m_doc = null;

		public LzSystemTypeManage(UIDocument uidoc)
		{
			this.m_uidoc = uidoc;
			this.m_doc = m_uidoc.Document;
		}


		#region 得到某个类型的系统类型
		/// <summary>
		/// 得到风管系统类型
		/// </summary>
		/// <returns></returns>
		public List<MechanicalSystemType> GetMechanicalSystemTypes()
		{
			FilteredElementCollector collector = new FilteredElementCollector(m_doc).OfClass(typeof(MechanicalSystemType));
			List<MechanicalSystemType> systemTypeList = new List<MechanicalSystemType>();
			foreach (Element e in collector)
			{
				if (e is MechanicalSystemType)
				{
					systemTypeList.Add((e as MechanicalSystemType));
				}
			}
			return systemTypeList;
		}
		/// <summary>
		/// 得到管道系统类型
		/// </summary>
		/// <returns></returns>
		public List<PipingSystemType> GetPipingSystemTypes()
		{
			FilteredElementCollector collector = new FilteredElementCollector(m_doc).OfClass(typeof(PipingSystemType));
			List<PipingSystemType> systemTypeList = new List<PipingSystemType>();
			foreach (Element e in collector)
			{
				if (e is PipingSystemType)
				{
					systemTypeList.Add((e as PipingSystemType));
				}
			}
			return systemTypeList;
		}
		#endregion

		#region 线样式
		/// <summary>
		/// 获取模型中所有的线样式
		/// </summary>
		/// <returns></returns>
		public List<LinePatternElement> GetLinePatterns()
		{
			FilteredElementCollector linePatternCollector = new FilteredElementCollector(m_doc).OfClass(typeof(LinePatternElement));
			List<LinePatternElement> linePatternList = new List<LinePatternElement>();
			foreach (Element e in linePatternCollector)
			{
				if (e is LinePatternElement)
				{
					linePatternList.Add(e as LinePatternElement);
				}
			}
			return linePatternList;
		}
		#endregion


		#region 系统类型是否包含某种类型的系统类型 
		/// <summary>
		/// 判断在模型中是否存在某种风管系统类型
		/// </summary>
		/// <param name="strTypeName"></param>
		/// <returns></returns>
		public bool MechanicalSystemTypeIsExist(string strTypeName)
		{
			// The name match is exact and case sensitive.
			MechanicalSystemType target = new FilteredElementCollector(m_doc).OfClass(typeof(MechanicalSystemType)).OfType<MechanicalSystemType>().
				 FirstOrDefault(ele => ele.Name == strTypeName);
			return target != null;
		}

		/// <summary>
		/// 判断在模型中是否存在管道系统类型
		/// </summary>
		/// <param name="strTypeName"></param>
		/// <returns></returns>
		public bool PipingSystemTypeIsExist(string strTypeName)
		{
			PipingSystemType target = new FilteredElementCollector(m_doc).OfClass(typeof(PipingSystemType)).OfType<PipingSystemType>().
				 FirstOrDefault(ele => ele.Name == strTypeName);
			return target != null;
		}
		#endregion

		/// <summary>
		/// 创建风管系统类型
		/// </summary>
		/// <param name="systemTypes">系统类型名字</param>
		public List<MechanicalSystemType> CreateMechanicalSystemTypeBatch(List<Tuple<string, int>> systemTypes,
			 List<string> classificationlist,
			 List<string> AbbNameList,
			 List<System.Drawing.Color> colorList,
			 List<string> linePatternList, List<int> lineWidthList, out string strError)
		{
			// Every list argument is indexed by position in systemTypes, except linePatternList,
			// which is indexed by each tuple's Item2.
			List<MechanicalSystemType> systemTypeList = new List<MechanicalSystemType>();
			// The names are parsed lazily, and ElementAt(ii) re-runs the parsing for each type. An
			// unknown name yields the enum's zero value.
			var classificationEnum = classificationlist.Select(x => LzMepHelper.GetMEPSystemClassificationByName(x));
			if (systemTypes != null)
			{
				//线样式
				IEnumerable<LinePatternElement> linePatterns = GetLinePatterns();

				using (Transaction trans = new Transaction(m_doc, "创建系统类型"))
				{
					trans.Start();

					// A list shorter than systemTypes, or an Item2 outside linePatternList,
					// throws. The uncommitted transaction is then disposed, which rolls back every
					// type created so far.
					for (int ii = 0; ii < systemTypes.Count; ii++)
					{
						string systemTypename = systemTypes[ii].Item1;
						int linePatternIndex = systemTypes[ii].Item2;

						// Names that already exist are skipped and do not appear in the returned
						// list, so running this again creates only the missing types.
						if (!MechanicalSystemTypeIsExist(systemTypename))
						{
							MechanicalSystemType systemType = GZProject_e.Command.CreateMechanicalSystemTypeManage.Create_MechanicalSystemType(m_doc, systemTypename);
							if (systemType != null)
							{
								systemType.SystemClassification = classificationEnum.ElementAt(ii);
								//根据获取的字体设置系统类型的缩写和颜色等信息

								systemType.Abbreviation = AbbNameList[ii];
								string strColor = LzHelper.ColorToHex(colorList[ii]);
								// The first character of the hex text is dropped before it goes to
								// StringToRGB.
								strColor = strColor.Remove(0, 1);

								systemType.LineColor = Converter.StringToRGB(strColor);

								string strTemp = linePatternList[linePatternIndex];
								var linePattern = linePatterns.FirstOrDefault(item => item.Name == strTemp);
								// When no pattern has this name, the type keeps the line pattern
								// it was created with.
								if (linePattern != null)
									systemType.LinePatternId = linePattern.Id;

								// A null lineWidthList leaves each type's line weight unchanged.
								if (lineWidthList != null)
								{
									var lineItem = lineWidthList[ii];
									systemType.LineWeight = lineItem;
								}


								systemTypeList.Add(systemType);
							}
						}

					}

					trans.Commit();

				}
			}
			// strError is always empty, even when some types were not created.
			strError = string.Empty;
			return systemTypeList;
		}

		/// <summary>
		/// 创建管道系统类型
		/// </summary>
		/// <param name="systemTypes"></param>
		public List<PipingSystemType> CreatePipingSystemTypeBatch(List<Tuple<string, int>> systemTypes,
			 List<string> classificationlist,
			 List<string> AbbNameList,
			 List<System.Drawing.Color> colorList,
			 List<string> linePatternList, List<int> lineWidthList, out string strError)
		{
			List<PipingSystemType> systemTypeList = new List<PipingSystemType>();
			var classificationEnum = classificationlist.Select(x => LzMepHelper.GetMEPSystemClassificationByName(x));
			if (systemTypes != null)
			{
				using (Transaction trans = new Transaction(m_doc, "创建系统类型"))
				{
					trans.Start();
					//线样式

					IEnumerable<LinePatternElement> linePatterns = GetLinePatterns();

					for (int ii = 0; ii < systemTypes.Count; ii++)
					{
						string systemTypename = systemTypes[ii].Item1;
						int linePatternIndex = systemTypes[ii].Item2;

						if (!PipingSystemTypeIsExist(systemTypename))
						{
							PipingSystemType systemType = GZProject_e.Command.CreateMechanicalSystemTypeManage.Create_PipingSystemType(m_doc, systemTypename);
							if (systemType != null)
							{
								systemType.SystemClassification = classificationEnum.ElementAt(ii);

								systemType.Abbreviation = AbbNameList[ii];
								string strColor = LzHelper.ColorToHex(colorList[ii]);
								strColor = strColor.Remove(0, 1);

								systemType.LineColor = Converter.StringToRGB(strColor);

								string strTemp = linePatternList[linePatternIndex];
								var linePattern = linePatterns.FirstOrDefault(item => item.Name == strTemp);
								if (linePattern != null)
									systemType.LinePatternId = linePattern.Id;

								if (lineWidthList != null)
								{
									var lineItem = lineWidthList[ii];
									systemType.LineWeight = lineItem;
								}

								systemTypeList.Add(systemType);
							}
						}
					}

					trans.Commit();
				}
			}
			strError = string.Empty;
			return systemTypeList;
		}

		public bool DeleteMepSystemType(ElementId id)
		{
			// Only MEP system types are deleted. A missing element or one of another kind returns
			// false without opening a transaction.
			if (m_doc.GetElement(id) is MEPSystemType)
			{
				using (Transaction ts = new Transaction(m_doc, "删除系统类型"))
				{
					ts.Start();
					m_doc.Delete(id);
					ts.Commit();
					return true;
				}
			}
			return false;
		}

	}
}
