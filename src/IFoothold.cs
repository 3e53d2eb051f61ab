using UnityEngine;

/// <summary>
/// A platform the ball lands on and leaves.
/// </summary>
public interface IFoothold
{
    void LandImpact(Collision2D collision);

    void DeviateImpact(Collision2D collision);
}
