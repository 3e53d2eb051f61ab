using UnityEngine;

/// <summary>
/// A checkpoint ("resetPos") beside a platform.
/// </summary>
public class Revive : MonoBehaviour
{
    public bool isEnable = true;

    void Start()
    {
        SingletonMono<Map>.Instance.addRevives(transform.position);
    }
}
