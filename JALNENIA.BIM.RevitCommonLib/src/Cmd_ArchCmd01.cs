using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 调用标高
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitLevel : RevitCommandBase
    {
        /// <summary>
        /// Available only while a non-family document is open, through the inherited
        /// IsCommandAvailable. The key CallLevel must match an entry in the shortcuts file. Without
        /// one, strRv is empty and the empty string is still written to the command dialog.
        /// </summary>
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallLevel");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);

            // Succeeded is returned whether or not a shortcut was found. Only a missing dialog
            // window ends the command early, by the InvalidOperationException from
            // ExecuteRevitCmd, which is not caught here.
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用轴网
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitAddAxis : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Adding and deleting grids use separate keys, CallAddAxis and CallDelAxis, so each
            // needs its own entry in the shortcuts file.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallAddAxis");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用轴网
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDelAxis : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // This key is distinct from CallAddAxis. Sharing one key would make both commands run
            // the same tool.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDelAxis");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用绘制墙体
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawWall : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawWall");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 表示墙的幕墙布局。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitMuqiang : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Curtain wall, curtain grid and mullion commands each read their own key:
            // CallMuqiang, CallMuqiangGrid and CallMuqiangWall.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallMuqiang");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
     
    /// <summary>
    /// 表示墙的幕墙网格布局。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitMuqiangGrid : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallMuqiangGrid");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 表示墙的的幕墙网格布局的竖梃设置。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitMuqiangShuTing : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // The key here is CallMuqiangWall, not a name derived from the class, so renaming the
            // class leaves the lookup unchanged.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallMuqiangWall");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);

            return Result.Succeeded;
        }      
    }

    /// <summary>
    /// 调用绘制建筑柱。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitArchColumn : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Architectural and structural columns use separate keys, CallArcCol and CallStruCol.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallArcCol");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
      
    /// <summary>
    /// 调用绘制结构柱。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitStruColumn : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallStruCol");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用绘制门
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawDoor : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Doors and windows use CallDrawDoor and CallDrawWin. The returned text has any double
            // quotes removed before it is written to the dialog.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawDoor");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
     
    /// <summary>
    /// 调用绘制窗
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawWin : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawWin");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用标记类（单一标记）。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitTagSingle : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Single and batch tagging use separate keys, CallTagSingle and CallTagBatch.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallTagSingle");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用标记类（批量标记）。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitTagBatch : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallTagBatch");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用创建建筑楼板。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitFloor : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Architectural floor, structural floor and floor edge use three keys: CallFloor,
            // CallStruFloor and CallFloorEdge.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallFloor");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用创建结构楼板。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitStruFloor : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallStruFloor");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用修改楼板边缘。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitFloorEdge : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallFloorEdge");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用迹线屋顶。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitRoofJiXian : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Key abbreviations do not follow the class names: CallRoofJX here, CallRoofDibanWR
            // for CallRevitRoofDiBan, CallAddFYD for CallRevitRoofFYD and CallYgCmd for
            // CallRevitRoofYG.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallRoofJX");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用拉升屋顶。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitRoofLaSheng : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Extrusion roof reads CallRoofLaSheng. Like every command here, msg and elems are
            // left untouched.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallRoofLaSheng");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
        
    /// <summary>
    /// 调用底板屋顶。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitRoofDiBan : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallRoofDibanWR");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }  

    /// <summary>
    /// 调用封檐带
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitRoofFYD : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallAddFYD");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用檐沟。
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitRoofYG : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallYgCmd");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    } 
     
    /// <summary>
    /// 调用绘制天花板
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawCeiling : RevitCommandBase
    {
    public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
    {
        // Ceiling drawing reads CallDrawCeiling, and the result goes through the same dialog
        // sequence as the other commands.
        string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawCeiling");
        RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
        return Result.Succeeded;
    }
    }
   
    /// <summary>
    /// 调用绘制楼梯
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawStair : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Stairs, ramps and railings use CallDrawStair, CallDrawRamp and CallDrawRail.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawStair");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
  
    /// <summary>
    /// 调用绘制坡道
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawRamp : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawRamp");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
   
    /// <summary>
    /// 调用绘制栏杆扶手
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawRail : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawRail");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用按面洞口
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawOpeningMian : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // The lookup uses only this string, CallDrawOpeningMain, whatever the class is named.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawOpeningMain");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用绘制墙洞口
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawOpeningWall : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Each opening type has its own key: CallDrawOpeningWall for walls, CallDrawOpeningSJ
            // for shafts, CallDrawOpeningCZ for vertical openings and CallDrawOpeningTiger for
            // dormers.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawOpeningWall");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用绘制竖井
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawOpeningSJ : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawOpeningSJ");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用绘制垂直洞口
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawOpeningCZ : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawOpeningCZ");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 调用绘制老虎窗洞口
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CallRevitDrawOpeningTiger : RevitCommandBase
    {
        public override Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // An exception from the window lookups propagates out of Execute, so Succeeded is not
            // returned in that case.
            string strRv = RevitShortCutManage.GetShortCutCmd("CallDrawOpeningTiger");
            RevitShortCutManage.ExecuteRevitCmd(cmdData.Application, strRv);
            return Result.Succeeded;
        }
    }
}
