/*
 * Maps cursor choices to the control's numeric codes: the named shapes run 0 through 15
 * implicitly, and rtfCustom jumps to 99.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("3B7C886B-D78F-101B-B9B5-04021C009402")]
    public enum MousePointerConstants {
        rtfDefault,
        rtfArrow,
        rtfCross,
        rtfIBeam,
        rtfIcon,
        rtfSize,
        rtfSizeNESW,
        rtfSizeNS,
        rtfSizeNWSE,
        rtfSizeEW,
        rtfUpArrow,
        rtfHourglass,
        rtfNoDrop,
        rtfArrowHourglass,
        rtfArrowQuestion,
        rtfSizeAll,
        rtfCustom = 99
    }
}
