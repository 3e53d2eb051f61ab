/*
 * Holds a trigger count and, on every assignment (even of the same value), passes the new count to
 * the Lua function "GameUIModule.UpdateStarCount".
 */
using UnityEngine;

public class PropManage : SingletonMono<PropManage>
{
    private int triggerCount;
    public int TriggerCount
    {
        get
        {
            return triggerCount;
        }
        set
        {
            triggerCount = value;

            LuaManager.Instance.CallFunction("GameUIModule.UpdateStarCount", triggerCount);
        }
    }
}
