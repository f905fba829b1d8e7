/// <summary>
/// What the game is doing now; GameManager's Level setter and coroutines branch on it.
/// </summary>
public enum LevelTypes {
    MainMenu,
    StartGame,
    NextLevelUI,
    BackLevelUI,
    NextLevel,
    TutorialLevel
}
