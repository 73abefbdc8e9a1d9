/*
 * Declares a COM collection of file names that callers fill with Add, empty with Clear, trim with
 * Remove and walk with foreach through the enumerator below.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace RichTextLib {
    [ComImport]
    [Guid("2334D2B3-713E-11CF-8AE5-00AA00C00905")]
    [TypeLibType(4304)]
    public interface IVBDataObjectFiles : IEnumerable {
        [DispId(2)]
        void Add([In, MarshalAs(UnmanagedType.BStr)] string bstrFilename,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vIndex);

        [DispId(3)]
        void Clear();

        [DispId(4)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object vIndex);

        /// <summary>
        /// DispId -4 is the standard new-enum ID; the custom marshaler wraps the native
        /// IEnumVARIANT as an IEnumerator, and new hides the inherited IEnumerable method.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc((short)0x40)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
