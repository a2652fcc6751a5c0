/*
 * Height contracts, one read-write and one read-only for list view items.
 */
namespace UIWidgets
{
    public interface IItemHeight
    {
        float Height { get; set; }
    }

    public interface IListViewItemHeight
    {
        float Height { get; }
    }
}
