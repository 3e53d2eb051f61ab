/*
 * Awake subscribes PrintScreen on the channel named after WebPrint, so publishing "PrintScreen"
 * there forwards the game state and index to the page's PrintScreen function; OnDestroy removes
 * that subscription.
 */
using UnityEngine;

/// <summary>
/// Hands the round's result to the web page that hosts the game.
/// </summary>
public class WebPrint : SingletonMono<WebPrint>
{
    private object PrintScreenFun;

    public CSPublicSubscribeSystem getPublicSubscribeSystem
    {
        get
        {
            return cSPublicSubscribeSystem;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Publishers must pass an EGameState and then an int, since DynamicInvoke rejects
        // arguments of other types or counts.
        PrintScreenFun = cSPublicSubscribeSystem.Subscribe("PrintScreen", PrintScreen);
    }

    protected override void OnDestroy()
    {
        cSPublicSubscribeSystem.RemoveLitener(PrintScreenFun);
        base.OnDestroy();
    }

    private void PrintScreen(EGameState eGameState, int index)
    {
        Application.ExternalCall("PrintScreen", eGameState, index);
    }
}
