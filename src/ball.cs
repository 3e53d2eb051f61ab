/*
 * Lets the Map place the ball through InitPos and makes it jump on each GetMouseButtonDown0, both
 * by subscriptions made in Awake and removed in OnDestroy; collisions that platforms report pass
 * through CollisionEnter and CollisionExit to whoever subscribed to the two events.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's ball: jumps on a tap, is placed by the Map and tells gameResult what it lands on.
/// </summary>
public class ball : SingletonMono<ball>
{
    public bool isSuperJump;
    public float jumpSpeed = 10;

    public event Action<Collision2D, Collider2D> collisionEnter2DEvent;
    public event Action<Collision2D, Collider2D> collisionExit2DEvent;

    private Rigidbody2D rigidbody2;
    private CSPublicSubscribeSystem mapCSPublicSubscribeSystem;
    private CSPublicSubscribeSystem inputCSPublicSubscribeSystem;
    private object InitPosFun;
    private object GetMouseButtonDown0Fun;

    protected override void Awake()
    {
        base.Awake();
        // The Rigidbody2D must already be on the object when Awake runs, or Jump and stopRigidbody
        // have no body to use.
        rigidbody2 = GetComponent<Rigidbody2D>();
        // "Map" equals typeof(Map).Name, so this is the same channel Map's own SingletonMono base
        // uses.
        mapCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("Map", "CS") as CSPublicSubscribeSystem;
        inputCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("InputManager", "CS") as CSPublicSubscribeSystem;
        InitPosFun = mapCSPublicSubscribeSystem.Subscribe("InitPos", InitPos);
        GetMouseButtonDown0Fun = inputCSPublicSubscribeSystem.Subscribe("GetMouseButtonDown0", Jump);
    }

    protected override void OnDestroy()
    {
        mapCSPublicSubscribeSystem.RemoveLitener(InitPosFun);
        inputCSPublicSubscribeSystem.RemoveLitener(GetMouseButtonDown0Fun);
        base.OnDestroy();
    }

    /// <summary>
    /// Publishers must pass exactly one Vector3, since Publish hands its arguments to
    /// DynamicInvoke.
    /// </summary>
    private void InitPos(Vector3 pos)
    {
        transform.position = pos;
    }

    private void Jump()
    {
        // Keeps x and replaces y: velocity (3, -2) becomes (3, 10) with the default jumpSpeed.
        if (enabled)
        {
            rigidbody2.velocity = new Vector2(rigidbody2.velocity.x, jumpSpeed);
        }
    }

    public void CollisionEnter(Collision2D collision, Collider2D foothold)
    {
        if (collisionEnter2DEvent != null)
        {
            collisionEnter2DEvent(collision, foothold);
        }
    }

    public void CollisionExit(Collision2D collision, Collider2D foothold)
    {
        if (collisionExit2DEvent != null)
        {
            collisionExit2DEvent(collision, foothold);
        }
    }

    public void stopRigidbody()
    {
        rigidbody2.velocity = Vector2.zero;
        rigidbody2.isKinematic = true;
    }

    /// <summary>
    /// Takes the ball out of play.
    /// </summary>
    public void Die()
    {
        // The ball stays subscribed; Jump checks only enabled, so a tap still sets its velocity
        // while it is inactive.
        gameObject.SetActive(false);
    }
}
