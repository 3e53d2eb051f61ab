/*
 * Stores positions published as addRevive on its own channel and, once OnEnableRePlay is
 * published, waits for the InputManager channel's GetMouseButtonDown0: that tap unsubscribes
 * RePlay and calls LoadLevel.Continue, so each OnEnableRePlay arms one continue.
 */
using UnityEngine;

/// <summary>
/// Keeps the last checkpoint reached; after a loss the next tap continues the level from it.
/// </summary>
public class ReviveManager : SingletonMono<ReviveManager>
{
    private Vector3 revivePostion;
    private CSPublicSubscribeSystem inputCSPublicSubscribeSystem;
    private object addReviveFun;
    private object OnEnableRePlayFun;
    private object RePlayFun;

    protected override void Awake()
    {
        base.Awake();
        inputCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("InputManager", "CS") as CSPublicSubscribeSystem;
        // cSPublicSubscribeSystem is set by base.Awake, so these subscriptions must come after it.
        addReviveFun = cSPublicSubscribeSystem.Subscribe("addRevive", addRevive);
        OnEnableRePlayFun = cSPublicSubscribeSystem.Subscribe("OnEnableRePlay", OnEnableRePlay);
    }

    protected override void OnDestroy()
    {
        cSPublicSubscribeSystem.RemoveLitener(addReviveFun);
        cSPublicSubscribeSystem.RemoveLitener(OnEnableRePlayFun);
        // RePlayFun is null if OnEnableRePlay never ran, and removing null matches no entry.
        inputCSPublicSubscribeSystem.RemoveLitener(RePlayFun);
        base.OnDestroy();
    }

    private void addRevive(Vector3 pos)
    {
        // Each addRevive overwrites the last, so the latest publish wins, not the farthest
        // position.
        revivePostion = pos;
    }

    private void OnEnableRePlay()
    {
        RePlayFun = inputCSPublicSubscribeSystem.Subscribe("GetMouseButtonDown0", RePlay);
    }

    private void RePlay()
    {
        inputCSPublicSubscribeSystem.RemoveLitener(RePlayFun);
        SingletonMono<LoadLevel>.Instance.Continue();
    }

    /// <summary>
    /// Vector3.zero while there is no checkpoint.
    /// </summary>
    public Vector3 getRevivePostion()
    {
        return revivePostion;
    }
}
