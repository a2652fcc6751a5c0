/*
 * Pivot choice, where Centre is value 0 and so the default.
 */
namespace UICommon.Common
{
    public enum PivotType
    {
        Centre,
        LeftTop,
    }
}
