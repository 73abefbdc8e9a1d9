/*
 * Declares a COM data-object interface whose calls go straight to the native object; format codes
 * travel as 16-bit shorts and data as VARIANTs marshaled to object.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [ComImport]
    [Guid("2334D2B1-713E-11CF-8AE5-00AA00C00905")]
    [TypeLibType(4304)]
    public interface IVBDataObject {
        [DispId(1)]
        void Clear();

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetData([In] short sFormat);

        [DispId(3)]
        bool GetFormat([In] short sFormat);

        [DispId(4)]
        void SetData([Optional, MarshalAs(UnmanagedType.Struct), In] object vValue,
                        [Optional, MarshalAs(UnmanagedType.Struct), In] object vFormat);
    }
}
