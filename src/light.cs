using UnityEngine;

/// <summary>
/// Platform that swaps to the lit sprite on landing and back to the unlit sprite on leaving.
/// </summary>
public class light : Ground
{
    
    public Sprite eStateSprite1;
    public Sprite lStateSprite2;
    /// <summary>
    /// 图片
    /// </summary>
    public SpriteRenderer mImg;

    /// <summary>
    /// Runs Ground's collider and revive setup, then shows the unlit sprite.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        //灭
        mImg.sprite = lStateSprite2;
    }

   

    public override void DeviateImpact(Collision2D collision)
    {
        base.DeviateImpact(collision);
        // canDestroy returns false, so this ballOut call changes nothing.
        ballOut();
        //灭
        mImg.sprite = lStateSprite2;

    }
    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="collision"></param>
    /// <returns></returns>
    public override void LandImpact(Collision2D collision)
    {
        base.LandImpact(collision);
        
        mImg.sprite = eStateSprite1;

    }

    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="collision"></param>
    public override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
      
    }
    public override void OnCollisionExit2D(Collision2D collision)
    {

        base.OnCollisionExit2D(collision);


    }

    public override bool canDestroy()
    {
        return false;
    }
}
