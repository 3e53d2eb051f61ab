using System;
using System.Collections.Generic;

/// <summary>
/// A channel: handlers subscribe to a message name and are called in order when it is published.
/// </summary>
public class CSPublicSubscribeSystem
{
    private List<Tuple<string, Delegate>> litenerList = new List<Tuple<string, Delegate>>();

    /// <summary>
    /// Returns the handle that RemoveLitener takes.
    /// </summary>
    public object Subscribe(string name, Delegate handler)
    {
        Tuple<string, Delegate> litener = Tuple.Create(name, handler);
        litenerList.Add(litener);
        return litener;
    }

    public void RemoveLitener(object litener)
    {
        litenerList.RemoveAll(item => ReferenceEquals(item, litener));
    }

    public void Publish(string name, params object[] args)
    {
        // Walks a copy, so a handler may subscribe or remove itself while it runs.
        foreach (Tuple<string, Delegate> litener in litenerList.ToArray())
        {
            if (litener.Item1 == name)
            {
                litener.Item2.DynamicInvoke(args);
            }
        }
    }
}
