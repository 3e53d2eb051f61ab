/// <summary>
/// Six states; a field of this type defaults to None, value 0.
/// </summary>
public enum EGameState
{
    None,
    Start,
    Playing,
    Win,
    Lose,
    End
}
