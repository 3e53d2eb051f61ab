using UnityEngine;

/// <summary>
/// One live instance per manager type, with the publish/subscribe channel named after the type.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    public static T Instance;

    protected CSPublicSubscribeSystem cSPublicSubscribeSystem;

    protected virtual void Awake()
    {
        Instance = (T)this;
        cSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get(typeof(T).Name, "CS") as CSPublicSubscribeSystem;
    }

    protected virtual void OnDestroy()
    {
        if (ReferenceEquals(Instance, this))
        {
            Instance = null;
        }
    }
}
