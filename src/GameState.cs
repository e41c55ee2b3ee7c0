/// <summary>
/// Which screen the game is on: the menu, the car panel, a race, or the pause menu.
/// </summary>
public enum GameState
{
    HOME,
    CARSSELECT,
    PLAY,
    PAUSE,
}
