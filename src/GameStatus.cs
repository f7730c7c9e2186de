/// <summary>
/// The menu screen to show, or Playing inside a level. Menu1, the main menu, comes first, since
/// GlobalVars.CurrentStatus starts at the default.
/// </summary>
public enum GameStatus { Menu1, Menu2A, Menu2B, Menu3A1, Playing }
