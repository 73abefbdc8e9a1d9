/*
 * Binds a creatable COM collection class: Add builds and returns an OLEObject, Remove and Clear
 * shrink the collection, and GetEnumerator lets foreach walk it. Every method is extern, so the
 * runtime forwards each call to the native object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace RichTextLib {
    [ComImport]
    [Guid("4A8F35A0-D900-11CF-89B4-00AA00688B10")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class OLEObjectsClass : IOLEObjects, OLEObjects, IEnumerable {
        [DispId(4)]
        public virtual extern void Clear();

        /// <summary>
        /// All four arguments are optional VARIANTs; C# passes Type.Missing for any that are left
        /// out.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern OLEObject Add([Optional, MarshalAs(UnmanagedType.Struct), In] object Index,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object Key,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object source,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object objclass);

        [DispId(3)]
        public virtual extern void Remove([In, MarshalAs(UnmanagedType.Struct)] object Item);

        /// <summary>
        /// The custom marshaler turns the native IEnumVARIANT into an IEnumerator.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc((short)0x40)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
    }
}
