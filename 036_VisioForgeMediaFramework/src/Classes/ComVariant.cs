/*
 * Wraps a native VARIANT. The constructor copies its fields into a managed Variant and keeps the
 * pointer. Vt reads and writes only that copy, while Object converts from the native memory, so
 * setting Vt leaves Object unchanged.
 */
namespace VisioForge.MediaFramework.Classes;

using System;
using System.Runtime.InteropServices;

public partial class ComVariant
{
    /// <summary>
    /// Mirrors the VARIANT header: a type tag, three reserved words and two 32-bit data slots.
    /// </summary>
    public struct Variant
    {
        #region Fields
        public ushort VarType;
        public ushort wReserved1;
        public ushort wReserved2;
        public ushort wReserved3;
        public int data01;
        public int data02;
        #endregion
    }

    #region Variables       
    Variant variant;
    IntPtr p;
    #endregion

    #region Constructor
    public ComVariant(IntPtr variantPtr)
    {
        if (variantPtr == IntPtr.Zero)
        {
            Init();
            return;
        }

        p = variantPtr;
        variant = (Variant)Marshal.PtrToStructure(variantPtr, typeof(Variant));
    }
    #endregion

    #region Properties

    public VarEnum Vt
    {
        get { return (VarEnum)variant.VarType; }
        set { variant.VarType = (ushort)value; }
    }

    public object Object
    {
        get { return Marshal.GetObjectForNativeVariant(p); }
    }
    #endregion

        public void Init()
        {
            // No native variant given: an empty value (VT_EMPTY) with no native pointer.
            variant = new Variant { VarType = (ushort)VarEnum.VT_EMPTY };
            p = IntPtr.Zero;
        }
}
