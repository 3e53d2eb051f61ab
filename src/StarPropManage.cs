using UnityEngine;

/// <summary>
/// Starts the level's star count at 0.
/// </summary>
public class StarPropManage : MonoBehaviour
{
    void Start()
    {
        SingletonMono<PropManage>.Instance.TriggerCount = 0;
    }
}
