/*
 * Alignment codes: left 0, right 1, center 2, in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("32D50A00-894E-11CE-9576-0020AF039CA3")]
    public enum SelAlignmentConstants {
        rtfLeft,
        rtfRight,
        rtfCenter
    }
}
