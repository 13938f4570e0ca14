using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Core;
using System.Runtime.CompilerServices;
using Ionic.Zip;

namespace JALNENIA.BIM.RevitCommonLib
{
	/// <summary>
	/// Unhide-columns action. Every call creates a new helper, so no helper instance is shared
	/// between Do and Undo; only this action, passed as the argument, links them.
	/// </summary>
	public class LZUnhideColumnsAction : UnhideColumnsAction
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Do()
		{
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZUnhideColumnsAction, "Do", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Undo()
		{
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZUnhideColumnsAction, "Undo", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public string GetName()
		{
            return (string)new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZUnhideColumnsAction, "GetName", this);
        }
	}
}
