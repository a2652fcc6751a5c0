/*
 * Direction and data source options for a list view, with Horizontal and List as the zero
 * defaults.
 */
namespace UIWidgets
{
    public enum ListViewDirection
    {
        Horizontal,
        Vertical,
    }

    public enum ListViewSources
    {
        List,
        File,
    }
}
