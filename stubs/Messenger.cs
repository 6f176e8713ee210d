// Stand-in for the Messenger event bus the scripts use (outside code, written from its callers):
// named events with no argument or one, broadcast at once to every listener in the order added.
using System;
using System.Collections.Generic;

public static class Messenger
{
    static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }
    public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
    public static void RemoveListener(string eventType, Action handler) { Remove(eventType, handler); }
    public static void RemoveListener<T>(string eventType, Action<T> handler) { Remove(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        if (listeners.TryGetValue(eventType, out Delegate d)) ((Action)d)();
    }

    public static void Broadcast<T>(string eventType, T arg)
    {
        if (listeners.TryGetValue(eventType, out Delegate d)) ((Action<T>)d)(arg);
    }

    /// <summary>Removes every listener.</summary>
    public static void Cleanup() { listeners.Clear(); }

    static void Add(string eventType, Delegate handler)
    {
        listeners.TryGetValue(eventType, out Delegate d);
        listeners[eventType] = Delegate.Combine(d, handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        if (!listeners.TryGetValue(eventType, out Delegate d)) return;
        d = Delegate.Remove(d, handler);
        if (d == null) listeners.Remove(eventType);
        else listeners[eventType] = d;
    }
}
