/// <summary>
/// The views of a level, as GlobalVars.ActiveView numbers them: 0 is the first-person view.
/// </summary>
public enum ViewMaze { OuterView = 0 }
