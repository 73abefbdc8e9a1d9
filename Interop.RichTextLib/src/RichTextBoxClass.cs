/*
 * Binds a licensed, creatable ActiveX control class whose extern methods the runtime forwards to
 * the native control; unlike RichTextBox2Class, it is not flagged hidden. Events come through
 * DRichTextEvents, named in ComSourceInterfaces. Strings cross as BSTRs, and each optional
 * parameter is a VARIANT that C# fills with Type.Missing when it is omitted.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [ComImport]
    [Guid("3B7C8860-D78F-101B-B9B5-04021C009402")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    [ComSourceInterfaces("RichTextLib.DRichTextEvents\0\0")]
    public class RichTextBoxClass : IRichText, RichTextBox, DRichTextEvents_Event {
        /// <summary>
        /// SpecialName marks this as the by-value property-let accessor of dispatch ID 6.
        /// </summary>
        [SpecialName]
        [DispId(6)]
        public virtual extern void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppMouseIcon);

        /// <summary>
        /// -552 is the standard about-box dispatch ID, and PreserveSig means a failure HRESULT is
        /// not raised as an exception.
        /// </summary>
        [PreserveSig]
        [TypeLibFunc((short)0x40)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        /// <summary>
        /// Every parameter after bstrString is an optional VARIANT, so callers may pass only the
        /// search string.
        /// </summary>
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
        /// -550 is the standard refresh dispatch ID; failures again stay silent under PreserveSig.
        /// </summary>
        [PreserveSig]
        [DispId(-550)]
        public virtual extern void Refresh();

        [DispId(38)]
        public virtual extern void SaveFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vFlags);

        /// <summary>
        /// Hidden entry at dispatch ID 49, separate from SelPrint at 39, which adds the optional
        /// vStartDoc.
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
