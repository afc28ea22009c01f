/// <summary>
/// Three game kinds, numbered by position: Classic 0, Climb 1, Smash 2.
/// </summary>
public enum GameMode
{
    Classic,
    Climb,
    Smash
}
