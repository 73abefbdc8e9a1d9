/*
 * Binds a licensed, creatable ActiveX control class, flagged hidden in the type library, whose
 * extern methods the runtime forwards to the native control. Events arrive through
 * DRichTextEvents, named by ComSourceInterfaces. Text arguments cross as BSTRs and optional
 * arguments as VARIANTs, for which C# passes Type.Missing when they are left out. It declares the
 * same members as RichTextBoxClass under a different CLSID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [ComImport]
    [Guid("894BA3A3-3CA3-402F-B4FE-CD08337E9535")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("RichTextLib.DRichTextEvents\0\0")]
    public class RichTextBox2Class : IRichText, RichTextBox2, DRichTextEvents_Event {
        /// <summary>
        /// SpecialName marks let_MouseIcon as the property-let accessor for dispatch ID 6, taking
        /// the picture interface by value.
        /// </summary>
        [SpecialName]
        [DispId(6)]
        public virtual extern void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppMouseIcon);

        /// <summary>
        /// Uses the standard about-box dispatch ID, -552; with PreserveSig a failing HRESULT is not
        /// thrown as an exception.
        /// </summary>
        [PreserveSig]
        [TypeLibFunc((short)0x40)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        [DispId(34)]
        public virtual extern int Find([In, MarshalAs(UnmanagedType.BStr)] string bstrString,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vStart,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vEnd,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vOptions);

        [DispId(33)]
        public virtual extern int GetLineFromChar([In] int lChar);

        [DispId(37)]
        public virtual extern void LoadFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vFileType);

        /// <summary>
        /// Uses the standard refresh dispatch ID, -550; PreserveSig again keeps failures from
        /// throwing.
        /// </summary>
        [PreserveSig]
        [DispId(-550)]
        public virtual extern void Refresh();

        [DispId(38)]
        public virtual extern void SaveFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vFlags);

        /// <summary>
        /// Hidden in the type library and dispatched by 49, unlike SelPrint, which uses 39 and also
        /// takes an optional vStartDoc.
        /// </summary>
        [DispId(49)]
        [TypeLibFunc((short)0x40)]
        public virtual extern void UnusedSelPrint([In] int lHDC);

        [DispId(35)]
        public virtual extern void Span([In, MarshalAs(UnmanagedType.BStr)] string bstrCharacterSet,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vForward,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vNegate);

        [DispId(36)]
        public virtual extern void UpTo([In, MarshalAs(UnmanagedType.BStr)] string bstrCharacterSet,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vForward,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vNegate);

        [DispId(1552)]
        public virtual extern void OLEDrag();

        [DispId(39)]
        public virtual extern void SelPrint([In] int lHDC,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vStartDoc);
    }
}
