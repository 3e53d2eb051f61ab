/*
 * Keeps one channel per key side + "." + name, made on first Get, so every Get("Map", "CS")
 * returns the same object until Remove drops that key; the next Get then makes a new, empty
 * channel.
 */
using System.Collections.Generic;

/// <summary>
/// Holds the publish/subscribe channels by name and side ("CS").
/// </summary>
public class AdapterPublicSubscribeSystem
{
    private Dictionary<string, CSPublicSubscribeSystem> systems = new Dictionary<string, CSPublicSubscribeSystem>();

    public object Get(string name, string side)
    {
        CSPublicSubscribeSystem system;
        if (!systems.TryGetValue(side + "." + name, out system))
        {
            system = new CSPublicSubscribeSystem();
            systems.Add(side + "." + name, system);
        }
        return system;
    }

    public void Remove(string name, string side)
    {
        systems.Remove(side + "." + name);
    }
}
