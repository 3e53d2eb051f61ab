using UnityEngine;

public class UIGameScene : SingletonMono<UIGameScene>
{
    /// <summary>
    /// How many levels there are; set in the UI scene asset.
    /// </summary>
    public int MaxLevel;
}
