/*
 * Passes the message to Debug.Log unchanged.
 */
using UnityEngine;

public class LogUtil
{
    public static void debug(string message)
    {
        Debug.Log(message);
    }
}
