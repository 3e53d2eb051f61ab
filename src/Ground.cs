/*
 * Acts as a platform for the object on layer 10, the layer OnCollisionEnter2D reads a ball
 * component from. On landing, the ball is told via CollisionEnter, its parent and scale are
 * recorded, and it is reparented under this ground's parent so it follows that parent's motion. If
 * an enabled Revive sibling named "resetPos" exists, its position is published as "addRevive". On
 * leaving, CollisionExit is called and the recorded parent and scale are restored. Each ground
 * registers with Map, which switches every registered ground's colliders between trigger and
 * solid. LandImpact, DeviateImpact and canDestroy are virtual hooks that subclasses override.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ground : MonoBehaviour,IFoothold{

    //! 收集碰撞体
    public Collider2D collider;

    public List<Collider2D> collider2Ds = new List<Collider2D>();
    private Transform ballParent;
    private Transform oldBallParent;
    Vector3 localScale;
    protected ball ball;
    private Revive revive;
    CSPublicSubscribeSystem reviveManagerCSPublicSubscribeSystem;

    protected virtual void Awake() {
        collider = GetComponent<Collider2D>();
        // revive stays null when the parent has no "resetPos" child, and landing then publishes
        // nothing.
        Transform reviveT = transform.parent.Find("resetPos");
        if (reviveT)
        {
            revive = reviveT.GetComponent<Revive>();
        }

    }

    IEnumerator Start () {
        reviveManagerCSPublicSubscribeSystem = Singleton<AdapterPublicSubscribeSystem>.Instance.Get("ReviveManager", "CS") as CSPublicSubscribeSystem;
        // Calls addGround once per frame for as long as a Map exists; addGround ignores
        // duplicates, so the repeats only cost a lookup.
        while (SingletonMono<Map>.Instance) {
            yield return null;
            SingletonMono<Map>.Instance.addGround(this);
        }
    
    }

    public virtual void DeviateImpact(Collision2D collision)
    {
        if (collision != null)
        {
            if (collision.gameObject)
            {
                if (collision.gameObject.layer == 10)
                {
                    // In the base class this does nothing, because canDestroy returns false.
                    ballOut();
                }
            }
        }
    }
    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="collision"></param>
    /// <returns></returns>
    public virtual void LandImpact(Collision2D collision)
    {
        if (collision != null)
        {
            if (collision.gameObject)
            {
                if (collision.gameObject.layer == 10)
                {

                }
            }
        }
    }

    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="collision"></param>
    public virtual void OnCollisionEnter2D(Collision2D collision) {
        // The hook runs before the ball field is assigned below, so an override sees the value
        // left from the previous contact.
        LandImpact(  collision);
        if (collision != null)
        {
            if (collision.gameObject)
            {
                if (collision.gameObject.layer == 10)
                {
                    this.ball = collision.gameObject.GetComponent<ball>();
                    if (ball)
                    {
                        if (this.ball.isSuperJump)
                        {

                            Debug.LogError(transform.parent.parent.name + " -----------");
                        }
                        this.ball.CollisionEnter(collision, collider);
                        // Recorded so OnCollisionExit2D and ballOut2 can put the ball back exactly
                        // as it was.
                        oldBallParent = this.ball.transform.parent;
                        localScale = this.ball.transform.localScale;
                        this.ball.transform.SetParent(transform.parent);
                        if (revive && revive.isEnable)
                        {
                            // Publishes to the "ReviveManager" channel that Start fetched; Start
                            // must have run before the first landing.
                            reviveManagerCSPublicSubscribeSystem.Publish("addRevive", revive.transform.position);
                        }
                        
                    }
                }
            }
        }

    }
    public virtual void OnCollisionExit2D(Collision2D collision)
    {
        // Runs before the exit handling, so a subclass that calls ballOut there reparents the ball
        // to Map's object first, and the lines below then override that with the recorded parent.
        DeviateImpact( collision);
        if (collision != null)
        {
            if (collision.gameObject)
            {
                if (collision.gameObject.layer == 10)
                {
                    this.ball = collision.gameObject.GetComponent<ball>();
                    if (ball)
                    {
                        this.ball.CollisionExit(collision, collider);
                      
                        this.ball.transform.SetParent( oldBallParent);
                       
                        this.ball.transform.localScale=localScale;
                    }
                    // Cleared even when the layer-10 object has no ball component, so later
                    // ballOut calls do nothing.
                    this.ball = null;
                }
            }
        }
    }

    /// <summary>
    /// Acts only when a subclass makes canDestroy true. It then parents the ball to
    /// Map.getBallParent, the spawned player object, instead of the recorded parent.
    /// </summary>
    public void ballOut()
    {
        if (ball&&canDestroy() )
        {
            this.ball.transform.SetParent(SingletonMono<Map>.Instance.getBallParent());
           
            this.ball.transform.localScale = localScale;
            this.ball = null;
        }
    }

    /// <summary>
    /// Same as ballOut, but always restores the recorded parent regardless of canDestroy.
    /// </summary>
    public void ballOut2() {
        if (ball)
        {
            this.ball.transform.SetParent(oldBallParent);
         
            this.ball.transform.localScale = localScale;
            this.ball = null;
        }
    }
    public virtual bool canDestroy()
    {
        return false;
    }
    /// <summary>
    /// 设置成触发模式
    /// </summary>
    public void setTrigger() {
        // Null or destroyed entries in collider2Ds are skipped; the collider field itself is not
        // in this list unless added to it.
        foreach(Collider2D collider in collider2Ds)
        {
            if (collider)
            {
                collider.isTrigger = true;
            }
        }
    }
    /// <summary>
    /// 设置成碰撞模式
    /// </summary>
    public void setCollision()
    {
        foreach (Collider2D collider in collider2Ds)
        {
            if (collider)
            {
                collider.isTrigger = false;
            }
        }
    }
}
