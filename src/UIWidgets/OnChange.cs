/*
 * One parameterless change delegate shared by three single-event interfaces, which IObservableList
 * combines.
 */
namespace UIWidgets
{
    public delegate void OnChange();

    public interface IObservable
    {
        event OnChange OnChange;
    }

    public interface ICollectionChanged
    {
        event OnChange OnCollectionChange;
    }

    public interface ICollectionItemChanged
    {
        event OnChange OnCollectionItemChange;
    }
}
