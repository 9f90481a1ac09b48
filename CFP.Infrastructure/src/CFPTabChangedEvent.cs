/*
 * Event-aggregator event type whose payload is a string.
 */
using Microsoft.Practices.Composite.Presentation.Events;

namespace CFP.Infrastructure
{
    public class CFPTabChangedEvent : CompositePresentationEvent<string>
    {
    }
}
