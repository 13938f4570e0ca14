using unvell.ReoGrid.Actions;
using unvell.ReoGrid.Core;
using System.Runtime.CompilerServices;
using Ionic.Zip;

namespace JALNENIA.BIM.RevitCommonLib
{
	/// <summary>
	/// Each member forwards, with this instance, to the same-named method on the protected type.
	/// The name strings must match exactly, because nothing checks them at compile time.
	/// </summary>
	public class LZHideRowsAction : HideRowsAction
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Do()
		{
          new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZHideRowsAction, "Do", this);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public void Undo()
		{
            new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZHideRowsAction, "Undo", this);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		override public string GetName()
		{
            return (string)new ProtectedPEBin().LoadAndCallProtectedMethod(ProtectedPEBin.AssemblyFile_LZ_BIM_RevitCommonLib, ProtectedPEBin.TypeName_LZHideRowsAction, "GetName", this);
		}
	}
}
