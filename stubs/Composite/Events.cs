// Stand-in for Prism v2's events (Microsoft.Practices.Composite.Events and .Presentation.Events), which
// no registry serves: one event object per event type, handing each published payload to its subscribers.
using System;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : new()
        {
            object e;
            if (!_events.TryGetValue(typeof(TEvent), out e))
                _events[typeof(TEvent)] = e = new TEvent();
            return (TEvent)e;
        }
    }
}

namespace Microsoft.Practices.Composite.Presentation.Events
{
    public class CompositePresentationEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            _subscribers.Add(action);
        }

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> action in _subscribers)
                action(payload);
        }
    }
}
