using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Builds a delegate that calls a method through emitted IL instead of MethodInfo.Invoke.
    /// </summary>
    public class FastMethodInvoker
    {
        public delegate object FastInvokeHandler(object target, object[] paramters);

        public static FastMethodInvoker.FastInvokeHandler GetMethodInvoker(MethodInfo methodInfo)
        {
            // Attaching the dynamic method to the declaring type's module lets it call members
            // visible within that module.
            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, typeof(object), new Type[2]
      {
        typeof (object),
        typeof (object[])
      }, methodInfo.DeclaringType.Module);
            ILGenerator ilGenerator = dynamicMethod.GetILGenerator();
            // Instance methods need the target pushed first and are called with callvirt; static
            // methods use call.
            bool flag = !methodInfo.IsStatic;
            if (flag)
                ilGenerator.Emit(OpCodes.Ldarg_0);
            ParameterInfo[] parameters = methodInfo.GetParameters();
            // Each argument is read from the array by index and then unboxed or cast to its
            // declared type. A shorter array throws IndexOutOfRangeException, and a wrong type
            // throws InvalidCastException.
            for (int index = 0; index < parameters.Length; ++index)
            {
                ilGenerator.Emit(OpCodes.Ldarg_1);
                FastMethodInvoker.EmitFastInt(ilGenerator, index);
                ilGenerator.Emit(OpCodes.Ldelem_Ref);
                FastMethodInvoker.EmitCastToReference(ilGenerator, parameters[index].ParameterType);
            }
            ilGenerator.EmitCall(flag ? OpCodes.Callvirt : OpCodes.Call, methodInfo, null);
            // Void methods return null; value-type results are boxed to fit the object return
            // type.
            if (methodInfo.ReturnType == typeof(void))
                ilGenerator.Emit(OpCodes.Ldnull);
            else
                FastMethodInvoker.EmitBoxIfNeeded(ilGenerator, methodInfo.ReturnType);
            ilGenerator.Emit(OpCodes.Ret);
            return (FastMethodInvoker.FastInvokeHandler)dynamicMethod.CreateDelegate(typeof(FastMethodInvoker.FastInvokeHandler));
        }

        private static void EmitCastToReference(ILGenerator il, Type type)
        {
            if (type.IsValueType)
                il.Emit(OpCodes.Unbox_Any, type);
            else
                il.Emit(OpCodes.Castclass, type);
        }

        private static void EmitBoxIfNeeded(ILGenerator il, Type type)
        {
            if (type.IsValueType)
                il.Emit(OpCodes.Box, type);
        }

        /// <summary>
        /// Emits the shortest load for an integer constant. -1 to 8 have their own opcodes, -128 to
        /// 127 use the one-byte form, and anything else uses the four-byte form: 100 uses Ldc_I4_S,
        /// 200 uses Ldc_I4.
        /// </summary>
        private static void EmitFastInt(ILGenerator il, int value)
        {
            switch (value)
            {
                case -1:
                    il.Emit(OpCodes.Ldc_I4_M1);
                    break;
                case 0:
                    il.Emit(OpCodes.Ldc_I4_0);
                    break;
                case 1:
                    il.Emit(OpCodes.Ldc_I4_1);
                    break;
                case 2:
                    il.Emit(OpCodes.Ldc_I4_2);
                    break;
                case 3:
                    il.Emit(OpCodes.Ldc_I4_3);
                    break;
                case 4:
                    il.Emit(OpCodes.Ldc_I4_4);
                    break;
                case 5:
                    il.Emit(OpCodes.Ldc_I4_5);
                    break;
                case 6:
                    il.Emit(OpCodes.Ldc_I4_6);
                    break;
                case 7:
                    il.Emit(OpCodes.Ldc_I4_7);
                    break;
                case 8:
                    il.Emit(OpCodes.Ldc_I4_8);
                    break;
                default:
                    if (value > -129 && value < 128)
                        il.Emit(OpCodes.Ldc_I4_S, (sbyte)value);
                    else
                        il.Emit(OpCodes.Ldc_I4, value);
                    break;
            }
        }
    }
}
