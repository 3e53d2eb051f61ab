using UnityEngine;

/// <summary>
/// The start: the one component of the boot scene. Adds the managers, then loads the saved level.
/// </summary>
public class Main : MonoBehaviour
{
    void Awake()
    {
        gameObject.AddComponent<LuaManager>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<WebPrint>();
        gameObject.AddComponent<ZhenDong>();
        gameObject.AddComponent<goldManager>();
        gameObject.AddComponent<PropManage>();
        gameObject.AddComponent<InputManager>();
        gameObject.AddComponent<LoadLevel>();
    }

    void Start()
    {
        SingletonMono<LoadLevel>.Instance.ReStart();
        SingletonMono<InputManager>.Instance.canControllGame();
    }
}
