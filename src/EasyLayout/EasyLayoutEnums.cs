/*
 * Option enums for a layout component that set anchors, child sizing, row and column constraints,
 * horizontal and inner alignment, layout type and stacking direction.
 */
using System;

namespace EasyLayout
{
    [Flags]
    public enum Anchors
    {
        /// <summary>
        /// Values run row by row, three per row, so value / 3 gives the row and value % 3 the
        /// column; for example, MiddleRight is 5, which is row 1, column 2.
        /// </summary>
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    [Flags]
    public enum ChildrenSize
    {
        DoNothing = 0,
        SetPreferred = 1,
        SetMaxFromPreferred = 2,
        FitContainer = 3,
        ShrinkOnOverflow = 4,
    }

    public enum CompactConstraints
    {
        Flexible = 0,
        MaxColumnCount = 1,
        MaxRowCount = 2,
    }

    public enum GridConstraints
    {
        Flexible = 0,
        FixedColumnCount = 1,
        FixedRowCount = 2,
    }

    [Flags]
    public enum HorizontalAligns
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }

    [Flags]
    public enum InnerAligns
    {
        Top = 0,
        Middle = 1,
        Bottom = 2,
    }

    [Flags]
    public enum LayoutTypes
    {
        Compact = 0,
        Grid = 1,
    }

    [Flags]
    public enum Stackings
    {
        Horizontal = 0,
        Vertical = 1,
    }
}
