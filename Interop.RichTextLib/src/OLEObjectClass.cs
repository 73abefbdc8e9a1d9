/*
 * Binds a creatable COM class whose methods have no managed body; the runtime forwards each call
 * to the native object by its dispatch ID.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [ComImport]
    [Guid("4A8F35A1-D900-11CF-89B4-00AA00688B10")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class OLEObjectClass : IOLEObject, OLEObject {
        [DispId(9)]
        public virtual extern void DoVerb([Optional, MarshalAs(UnmanagedType.Struct), In] object verb);

        [DispId(10)]
        public virtual extern int FetchVerbs();
    }
}
