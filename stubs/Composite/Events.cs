// Stand-in for Prism v2's events (Microsoft.Practices.Composite.Events and .Presentation.Events), which
// no registry serves: the event aggregator that the container hands to ClientController and the base of
// CFPTabChangedEvent; nothing gets, subscribes to or publishes an event.
namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator
    {
    }

    public class EventAggregator : IEventAggregator
    {
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    public class CompositePresentationEvent<TPayload>
    {
    }
}
