using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Core;
using System.Runtime.CompilerServices;
using Ionic.Zip;

namespace JALNENIA.BIM.RevitCommonLib
{
	/// <summary>
	/// Hide-columns action. NoInlining stops the JIT from folding an override into its caller, so
	/// each override runs as its own method.
	/// </summary>
	public class LZHideColumnsAction : HideColumnsAction
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Do()
		{
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZHideColumnsAction, "Do", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Undo()
		{
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZHideColumnsAction, "Undo", this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public string GetName()
		{
            // GetName supplies the label the undo history shows, so a helper failure here surfaces
            // whenever that label is read.
            return (string)new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZHideColumnsAction, "GetName", this);
        }
	}
}
