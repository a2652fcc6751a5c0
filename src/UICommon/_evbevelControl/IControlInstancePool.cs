/*
 * Generic pool contract that returns controls as any class type T that implements IControl.
 */
namespace UICommon._evbevelControl 
{
    using global::Common._evbevelControl;

    public interface IControlInstancePool
    {
        void Setup();

        T Get<T>() where T : class, IControl;
    }
}
