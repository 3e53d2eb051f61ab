/*
 * A Ground subtype whose overrides each just call the base, so it behaves like a plain Ground,
 * including canDestroy returning false.
 */
using UnityEngine;

public class hazardously : Ground
{
    public override void DeviateImpact(Collision2D collision)
    {
        base.DeviateImpact(collision);


    }
    /// <summary>
    /// 碰撞
    /// </summary>
    /// <param name="collision"></param>
    /// <returns></returns>
    public override void LandImpact(Collision2D collision)
    {
        base.LandImpact(collision);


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
}
