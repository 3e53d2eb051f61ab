/*
 * Polls the left mouse button in a coroutine started at Awake. It publishes "GetMouseButtonDown0"
 * on the inherited subscribe system only while control is enabled and the pointer is not over UI.
 * Control starts off and is toggled by canControllGame and UnCanControllGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputManager : SingletonMono<InputManager>
{
    private Coroutine coroutine;
    /// <summary>
    /// 能否控制
    /// </summary>
    private bool canControll;
    protected override void Awake() {
        base.Awake();
        coroutine= StartCoroutine(LitenerInput());
    }
    protected override void OnDestroy()
    {
        // Stops the polling loop before the base teardown.
        StopCoroutine(coroutine);
        base.OnDestroy();
    }
    private IEnumerator LitenerInput() {
        while (true)
        {
            // Yields first, so each check runs once per frame after the first frame.
            yield return null;
            if (canControll && Input.GetMouseButtonDown(0)&& !Singleton<RaycastTools>.Instance.IsPointerOverUIObject())
            {
               
                cSPublicSubscribeSystem.Publish("GetMouseButtonDown0");
            }
        }
    }
    /// <summary>
    /// 可以操作游戏
    /// </summary>
    public void canControllGame()
    {
        this.canControll = true;
    }
    public void UnCanControllGame()
    {
        this.canControll = false;
    }
}
