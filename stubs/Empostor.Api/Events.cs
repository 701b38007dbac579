// Stand-in for the Empostor server's API: only the members that the plug-in uses.
using System;

namespace Empostor.Api.Events;

/// <summary>
/// Marks a class whose <see cref="EventListenerAttribute"/> methods the server calls when an
/// event is raised.
/// </summary>
public interface IEventListener
{
}

/// <summary>
/// The order in which the server calls the listeners of one event.
/// </summary>
public enum EventPriority
{
    Normal,
}

/// <summary>
/// Marks a listener method; its one parameter names the event that it handles.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public sealed class EventListenerAttribute : Attribute
{
    public EventListenerAttribute(EventPriority priority)
    {
        Priority = priority;
    }

    public EventPriority Priority { get; }
}
