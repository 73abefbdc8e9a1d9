/*
 * Scroll bar codes where rtfBoth, 3, equals rtfHorizontal, 1, OR rtfVertical, 2.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("3B7C886C-D78F-101B-B9B5-04021C009402")]
    public enum ScrollBarsConstants {
        rtfNone,
        rtfHorizontal,
        rtfVertical,
        rtfBoth
    }
}
