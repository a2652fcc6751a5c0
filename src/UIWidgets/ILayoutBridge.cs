/*
 * Layout adapter contract: it sets the direction and content fitter updates, triggers layout, sets
 * the first and last filler sizes, and reports item size, margins, spacing and column or row
 * constraints.
 */
using UnityEngine;

namespace UIWidgets
{
    public interface ILayoutBridge
    {
        bool IsHorizontal { get; set; }

        bool UpdateContentSizeFitter { get; set; }

        void UpdateLayout();

        void SetFiller(float first, float last);

        Vector2 GetItemSize();

        float GetMargin();

        float GetFullMargin();

        Vector4 GetMarginSize();

        float GetSpacing();

        float GetSpacingX();

        float GetSpacingY();

        int ColumnsConstraint(int columns);

        int RowsConstraint(int rows);
    }
}
