using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace RichTextLib {
    /// <summary>
    /// The control's dispatch interface, with the members its classes implement. The type
    /// library's interface identifiers are not part of this source, so the interfaces below are
    /// declared without them; members are still matched to the control by DispId.
    /// </summary>
    public interface IRichText {
        [SpecialName]
        [DispId(6)]
        void let_MouseIcon([In, MarshalAs(UnmanagedType.Interface), ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp ppMouseIcon);

        [PreserveSig]
        [TypeLibFunc((short)0x40)]
        [DispId(-552)]
        void AboutBox();

        [DispId(34)]
        int Find([In, MarshalAs(UnmanagedType.BStr)] string bstrString,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vStart,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vEnd,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vOptions);

        [DispId(33)]
        int GetLineFromChar([In] int lChar);

        [DispId(37)]
        void LoadFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vFileType);

        [PreserveSig]
        [DispId(-550)]
        void Refresh();

        [DispId(38)]
        void SaveFile([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vFlags);

        [DispId(49)]
        [TypeLibFunc((short)0x40)]
        void UnusedSelPrint([In] int lHDC);

        [DispId(35)]
        void Span([In, MarshalAs(UnmanagedType.BStr)] string bstrCharacterSet,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vForward,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vNegate);

        [DispId(36)]
        void UpTo([In, MarshalAs(UnmanagedType.BStr)] string bstrCharacterSet,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vForward,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vNegate);

        [DispId(1552)]
        void OLEDrag();

        [DispId(39)]
        void SelPrint([In] int lHDC,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vStartDoc);
    }

    /// <summary>
    /// Coclass interface of RichTextBoxClass.
    /// </summary>
    public interface RichTextBox : IRichText {
    }

    /// <summary>
    /// Coclass interface of RichTextBox2Class.
    /// </summary>
    public interface RichTextBox2 : IRichText {
    }

    /// <summary>
    /// The events of DRichTextEvents as .NET events; the classes declare none of them.
    /// </summary>
    [ComVisible(false)]
    public interface DRichTextEvents_Event {
    }

    public interface IOLEObject {
        [DispId(9)]
        void DoVerb([Optional, MarshalAs(UnmanagedType.Struct), In] object verb);

        [DispId(10)]
        int FetchVerbs();
    }

    /// <summary>
    /// Coclass interface of OLEObjectClass.
    /// </summary>
    public interface OLEObject : IOLEObject {
    }

    public interface IOLEObjects : IEnumerable {
        [DispId(4)]
        void Clear();

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        OLEObject Add([Optional, MarshalAs(UnmanagedType.Struct), In] object Index,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object Key,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object source,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object objclass);

        [DispId(3)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Item);
    }

    /// <summary>
    /// Coclass interface of OLEObjectsClass.
    /// </summary>
    public interface OLEObjects : IOLEObjects {
    }
}
