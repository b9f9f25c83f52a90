/*
 * Bit flags naming corners, combined with bitwise OR; for example TopLeft | BottomRight is 9.
 */
using System;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Corners flags.
    /// </summary>
    [Flags]
    public enum Corners {
        None        = 0,
        TopLeft     = 1,
        TopRight    = 2,
        BottomLeft  = 4,
        BottomRight = 8,
        All         = 15
    } // Corners
} // WelneRel.Forms.Xaml
