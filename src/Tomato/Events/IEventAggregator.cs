namespace Tomato.Events
{
    /// <summary>
    /// Hands out one event object per event type, so publishers and subscribers meet on it.
    /// </summary>
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : new();
    }
}
