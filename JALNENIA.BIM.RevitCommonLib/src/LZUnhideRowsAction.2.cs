using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Core;
using System.Runtime.CompilerServices;
using Ionic.Zip;

namespace JALNENIA.BIM.RevitCommonLib
{
	/// <summary>
	/// Unhide-rows counterpart. Its type name constant selects the protected type, so pairing it
	/// with another action's constant would run that action's code.
	/// </summary>
	public class LZUnhideRowsAction : UnhideRowsAction
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Do()
		{
            
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZUnhideRowsAction, "Do", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Undo()
		{
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZUnhideRowsAction, "Undo", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public string GetName()
		{
            // The cast throws if the helper returns a non-string; a null result passes through as
            // null.
            return (string)new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZUnhideRowsAction, "GetName", this);
        }
	}
}
