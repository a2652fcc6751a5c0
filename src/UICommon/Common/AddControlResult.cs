/*
 * Two-value outcome of an add-control step, and Skip is the zero default.
 */
namespace UICommon.Common
{
    public enum AddControlResult
    {
        Skip,
        Processed,
    }
}
