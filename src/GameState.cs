/// <summary>
/// The game's states; the first, the menu, is the default.
/// </summary>
public enum GameState
{
    GameMenu,
    GameRunning,
    GamePaused
}
