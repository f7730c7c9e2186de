/*
 * Builds a grid maze from Unity GameObjects, shows only the cells near the player, and can mark a
 * route to the exit. StartNew sizes the arrays from GlobalVars.MaxSize. compute then fills Maze
 * with wall bits, either carved at random or loaded, and finish_maze opens the exit corner.
 * DrawMaze clones a wall cube and a map tile for every cell, with all cubes starting hidden. Each
 * frame Update turns the player's position into a cell; when the cell changes, Refresh hides the
 * cells listed in VisibleCell and ShowCell walks outward through open sides to show new ones.
 * Solve writes a path from the player's cell to the bottom-right cell into SolPath, and
 * DrawSolution turns that path into markers that Update clears after GlobalVars.SolutionDuration.
 */
using System;
using UnityEngine;

[Serializable]
public class InGameGenLab : MonoBehaviour
{
    public Camera firstCamera;

    public Camera topCamera;

    public GameObject MapFlag;

    public GameObject MapMe;

    public GameObject MapSol;

    public GameObject CubeSol;

    /// <summary>
    /// Height of the cell cubes and of the eggs; the constructor sets it to 5.1.
    /// </summary>
    public float CubeZPos;

    /// <summary>
    /// When true, Refresh shows a fixed 4 by 4 block of cells around the player, and ShowCell shows
    /// single cells without following corridors.
    /// </summary>
    public bool IsOpenView;

    public GameObject BtnSol;

    public GameObject oExit;

    /// <summary>
    /// Templates that DrawMaze clones into random cells; the templates themselves are destroyed
    /// afterwards.
    /// </summary>
    public GameObject[] StatObj;

    /// <summary>
    /// DrawMaze moves the first three entries to three different random cells, never the start cell
    /// or the exit cell.
    /// </summary>
    public GameObject[] Eggs;

    private int ROWS;

    private int COLS;

    /// <summary>
    /// Cell the player occupied at the last Refresh; ClearMaze sets it to -1 so the first Update
    /// after a new maze always triggers a Refresh.
    /// </summary>
    private int CurrentCol;

    private int CurrentRow;

    /// <summary>
    /// Cell the player occupies this frame, computed in Update from the player's x and z.
    /// </summary>
    private int RowMaze;

    private int ColMaze;

    private int OcclusionMaxDepth;

    /// <summary>
    /// Percentage of the cell count used as the number of static objects: size 10 at 100 percent
    /// gives 10*10*100/100 = 100.
    /// </summary>
    public int MaxPctStatObjects;

    /// <summary>
    /// Backtracking stack for generate_maze; each row holds a pushed cell's row and column, and
    /// index 0 is never pushed to.
    /// </summary>
    private int[,] Stack;

    /// <summary>
    /// Wall bits of a Maze cell, set in the constructor as N=1, E=2, S=4, W=8; a set bit means that
    /// wall stands, so 15 is a closed cell and 0 a cell open on all sides.
    /// </summary>
    private int N;

    private int E;

    private int S;

    private int W;

    private GameObject oFirstPerson;

    private TapToMove oTabToMove;

    /// <summary>
    /// Route written by SolveRecursion: entry i holds the row and column of step i, entry 0 is the
    /// player's cell, and -1 marks an unused entry.
    /// </summary>
    private int[,] SolPath;

    /// <summary>
    /// For each path index, flags for N, E, S, W (columns 0 to 3) set to 1 once that direction has
    /// been tried or is the way back to the previous step.
    /// </summary>
    private int[,] StackCells;

    /// <summary>
    /// Shared by every level of SolveRecursion: set to 1 on entry and to 0 before each deeper call,
    /// and tested last to decide whether a dead-end index clears its flags.
    /// </summary>
    private int GoBack;

    /// <summary>
    /// Becomes 1 once the goal cell is reached, which stops every pending level of SolveRecursion
    /// from trying further directions.
    /// </summary>
    private int Goal;

    /// <summary>
    /// Cells made visible since the last Refresh, as row and column pairs; the list ends at the
    /// first -1 entry, and CellCounter is the next free slot.
    /// </summary>
    private int[,] VisibleCell;

    private int CellCounter;

    private GameObject oCubeNS;

    private GameObject oCubeNW;

    private GameObject oCubeN;

    private GameObject oCubeNone;

    private GameObject oCubeSNE;

    private GameObject oZZMap1;

    private GameObject oZZMap2;

    private GameObject oMapNS;

    private GameObject oMapNW;

    private GameObject oMapN;

    private GameObject oMapNone;

    private GameObject oMapSNE;

    /// <summary>
    /// Per-cell clones of the wall cubes and map tiles; every cube is hidden after creation and
    /// shown only by ShowCell.
    /// </summary>
    private GameObject[,] mAllCubes;

    private GameObject[,] mAllMaps;

    /// <summary>
    /// Solution markers indexed by their position in SolPath; the map markers and the cube markers
    /// share the same index.
    /// </summary>
    private GameObject[] mAllMapSol;

    private GameObject[] mAllCubeSol;

    /// <summary>
    /// Path index of the solution marker in each cell, or 0 for none; 0 is free to mean none
    /// because DrawSolution never draws index 0.
    /// </summary>
    private int[,] mAllCubeSolGrid;

    private GameObject mPlane;

    private GameObject mMapBackground;

    private GameObject[] mStaticObj;

    private int[] mEggsX;

    private int[] mEggsY;

    private float SolutionTimer;

    private float Timer_BetweenSolutions;

    /// <summary>
    /// Wall bits per cell, indexed [row, column].
    /// </summary>
    private int[,] Maze;

    public InGameGenLab()
    {
        CubeZPos = 5.1f;
        OcclusionMaxDepth = 2;
        MaxPctStatObjects = 100;
        // Powers of two, so any mix of walls fits in one int and can be tested with a bitwise AND.
        N = 1;
        E = 2;
        S = 4;
        W = 8;
    }

    public virtual void Update()
    {
        // Nothing happens outside the Playing status, including the visibility update.
        if (GlobalVars.CurrentStatus == GameStatus.Playing){
            if (GlobalVars.IsSolutionPlaying){
                // The solution timer advances only while a route is on screen; the hint timer
                // advances only while no route is shown.
                SolutionTimer += Time.deltaTime;
                // Both timers restart so the wait for the next hint begins once the route is
                // hidden.
                if (SolutionTimer >= GlobalVars.SolutionDuration){
                    ClearSol();
                    GlobalVars.IsSolutionPlaying = false;
                    SolutionTimer = 0;
                    Timer_BetweenSolutions = 0;
                }
            }
            else{
                Timer_BetweenSolutions += Time.deltaTime;
                // The button is activated only once; the active check stops the call from
                // repeating every frame after the wait has passed.
                if (Timer_BetweenSolutions >= GlobalVars.TimeBetweenSolutions && !BtnSol.active){
                    BtnSol.SetActiveRecursively(true);
                    GlobalVars.CanUseSol = true;
                }
            }
            // GetMazeCoord maps z to a row and x to a column; see GetMazeCoord for the formula.
            RowMaze = GetMazeCoord(oFirstPerson.transform.position.x, oFirstPerson.transform.position.z, "y");
            ColMaze = GetMazeCoord(oFirstPerson.transform.position.x, oFirstPerson.transform.position.z, "x");
            // Refresh runs only when the player crosses into another cell, not every frame.
            if (RowMaze != CurrentRow || ColMaze != CurrentCol){
                Refresh();
            }
        }
    }

    public virtual void Refresh()
    {
        // Hides every cube that was shown since the last Refresh, walking the list up to its -1
        // end and resetting each entry to -1 so the list is empty afterwards.
        var index = 0;
        while (index < GlobalVars.MaxSize * GlobalVars.MaxSize){
            if (VisibleCell[index, 0] == -1 || VisibleCell[index, 1] == -1){
                break;
            }
            // SetActiveRecursively(false) also hides any solution marker or static object parented
            // under this cube.
            mAllCubes[VisibleCell[index, 0], VisibleCell[index, 1]].SetActiveRecursively(false);
            VisibleCell[index, 0] = -1;
            VisibleCell[index, 1] = -1;
            index++;
        }
        // The new cell is stored before any cell is shown, and CellCounter restarts at 0 so
        // ShowCell refills VisibleCell from the start.
        CurrentRow = RowMaze;
        CurrentCol = ColMaze;
        CellCounter = 0;
        var position = MapMe.transform.position;
        position.x = GetWorldCoord(ColMaze, "x");
        position.z = GetWorldCoord(RowMaze, "y");
        MapMe.transform.position = position;
        // The block covers row offsets -1 to 2 and column offsets -2 to 1, clamped to the grid;
        // near an edge, clamping repeats edge cells, which ShowCell records only once because it
        // skips cubes that are already active.
        if (IsOpenView){
            index = -1;
            while (index <= 2){
                for (var i = -2; i <= 1; i++){
                    var row = Mathf.Clamp(CurrentRow + index, 0, ROWS-1);
                    var col = Mathf.Clamp(CurrentCol + i, 0, COLS-1);
                    ShowCell(row, col, 1, N, 1, N);
                }
                index++;
            }
            return;
        }
        // The first four calls look straight down each direction from the player's cell. The next
        // eight have direction and next direction different, so ShowCell steps one cell in the
        // second direction at level 2 and starts a new straight walk from there.
        ShowCell(RowMaze, ColMaze, 1, N, 1, N);
        ShowCell(RowMaze, ColMaze, 1, E, 1, E);
        ShowCell(RowMaze, ColMaze, 1, S, 1, S);
        ShowCell(RowMaze, ColMaze, 1, W, 1, W);
        ShowCell(RowMaze, ColMaze, 1, N, 1, E);
        ShowCell(RowMaze, ColMaze, 1, N, 1, W);
        ShowCell(RowMaze, ColMaze, 1, E, 1, N);
        ShowCell(RowMaze, ColMaze, 1, E, 1, S);
        ShowCell(RowMaze, ColMaze, 1, S, 1, E);
        ShowCell(RowMaze, ColMaze, 1, S, 1, W);
        ShowCell(RowMaze, ColMaze, 1, W, 1, N);
        ShowCell(RowMaze, ColMaze, 1, W, 1, S);
    }

    /// <summary>
    /// Shows the cube of one cell and then recurses through ShowCellAndSideCells. vLevel counts
    /// turns taken, vDepth counts steps, and vNextDir is the direction of the next step. A cube is
    /// recorded in VisibleCell only when it was hidden, so each cell is listed at most once per
    /// Refresh and the list cannot outgrow its MaxSize*MaxSize rows.
    /// </summary>
    public virtual void ShowCell(int vRow, int vCol, int vLevel, int vDirection, int vDepth, int vNextDir)
    {
        if (mAllCubes[vRow, vCol] != null){
            // Showing a cell also shows the solution marker placed in it, if there is one.
            if (mAllCubeSolGrid[vRow, vCol] != 0){
                mAllCubeSol[mAllCubeSolGrid[vRow, vCol]].SetActiveRecursively(true);
            }
            if (!mAllCubes[vRow, vCol].active){
                mAllCubes[vRow, vCol].SetActiveRecursively(true);
                VisibleCell[CellCounter, 0] = vRow;
                VisibleCell[CellCounter, 1] = vCol;
                CellCounter++;
            }
        }
        if (IsOpenView){
            return;
        }
        // When the directions differ, a single step is taken in vNextDir at one level higher with
        // the depth reset to 1; vDirection serves only for this comparison.
        if (vDirection != vNextDir){
            ShowCellAndSideCells(vRow, vCol, vNextDir, vLevel + 1, 1, vNextDir);
            return;
        }
        // At levels 1 and 2 the walk continues straight at the same level until a wall stops it,
        // so a straight corridor is revealed to its end.
        if (vLevel <= 2){
            ShowCellAndSideCells(vRow, vCol, vDirection, vLevel, vDepth + 1, vDirection);
        }
        // At each cell reached at level 3 or below, the walk also branches into all four
        // directions at the next level, back toward the previous cell included. Level 4 cells are
        // shown but go no further, which bounds the recursion.
        if (vLevel <= 3){
            ShowCellAndSideCells(vRow, vCol, N, vLevel + 1, vDepth + 1, N);
            ShowCellAndSideCells(vRow, vCol, E, vLevel + 1, vDepth + 1, E);
            ShowCellAndSideCells(vRow, vCol, S, vLevel + 1, vDepth + 1, S);
            ShowCellAndSideCells(vRow, vCol, W, vLevel + 1, vDepth + 1, W);
        }
    }

    /// <summary>
    /// Steps from a cell to its neighbour in vDirection only when that wall bit is clear. In a
    /// generated maze the outer walls are never removed, so a step never leaves the grid.
    /// </summary>
    public virtual void ShowCellAndSideCells(int vRow, int vCol, int vDirection, int vLevel, int vDepth, int vNextDir)
    {
        if ((Maze[vRow, vCol] & vDirection) == 0){
            if (vDirection == N){
                vRow--;
            }
            else if (vDirection == E){
                vCol++;
            }
            else if (vDirection == S){
                vRow++;
            }
            else if (vDirection == W){
                vCol--;
            }
            ShowCell(vRow, vCol, vLevel, vDirection, vDepth, vNextDir);
        }
    }

    /// <summary>
    /// Resets SolPath to -1 and StackCells to 0, starts the path at the player's current cell,
    /// searches, and then replaces any previous markers with the new route. Needs Maze, ROWS and
    /// COLS from compute and the solution arrays from StartNew.
    /// </summary>
    public virtual void Solve()
    {
        int i;
        int j;
        SolPath = new int[ROWS * COLS, 2];
        StackCells = new int[ROWS * COLS, 4];
        i = 0;
        while (i < ROWS * COLS){
            j = 0;
            while (j < 2){
                SolPath[i, j] = -1;
                j++;
            }
            i++;
        }
        i = 0;
        while (i < ROWS * COLS){
            j = 0;
            while (j < 4){
                StackCells[i, j] = 0;
                j++;
            }
            i++;
        }
        SolPath[0, 0] = GetMazeCoord(oFirstPerson.transform.position.x, oFirstPerson.transform.position.z, "y");
        SolPath[0, 1] = GetMazeCoord(oFirstPerson.transform.position.x, oFirstPerson.transform.position.z, "x");
        // Goal must be 0 before the search, or SolveRecursion would stop at once.
        Goal = 0;
        SolveRecursion(0);
        ClearSol();
        DrawSolution();
    }

    /// <summary>
    /// Destroys every solution marker and sets every cell of mAllCubeSolGrid back to 0. On the
    /// first StartNew, ROWS and COLS are still 0, so both loops run zero times before the arrays
    /// exist.
    /// </summary>
    public virtual void ClearSol()
    {
        int i;
        int j;
        i = 0;
        while (i < ROWS * COLS){
            UnityEngine.Object.Destroy(mAllMapSol[i]);
            UnityEngine.Object.Destroy(mAllCubeSol[i]);
            i++;
        }
        i = 0;
        while (i < ROWS){
            j = 0;
            while (j < COLS){
                mAllCubeSolGrid[i, j] = 0;
                j++;
            }
            i++;
        }
    }

    /// <summary>
    /// Instantiates markers for path steps 1 onward and returns at the goal cell, so neither the
    /// start cell nor the goal cell gets a marker. Entries still at -1 are skipped.
    /// </summary>
    public virtual void DrawSolution()
    {
        var i = 1;
        while (i < ROWS * COLS - 1)
        {
            if (SolPath[i, 0] == GlobalVars.MaxSize - 1 && SolPath[i, 1] == GlobalVars.MaxSize - 1){
                return;
            }
            if (SolPath[i, 0] != -1){
                mAllCubeSolGrid[SolPath[i, 0], SolPath[i, 1]] = i;
                // The map marker sits at height 11.3, just above the map tiles that DrawMaze
                // places at 11.
                mAllMapSol[i] = (GameObject) UnityEngine.Object.Instantiate(MapSol, new Vector3(GetWorldCoord(SolPath[i, 1], "x"), 11.3f, GetWorldCoord(SolPath[i, 0], "y")), Quaternion.identity);
                mAllCubeSol[i] = (GameObject) UnityEngine.Object.Instantiate(CubeSol, new Vector3(GetWorldCoord(SolPath[i, 1], "x"), 0.2f, GetWorldCoord(SolPath[i, 0], "y")), Quaternion.identity);
                // The cube marker is parented to its cell cube and hidden; ShowCell shows it when
                // that cell becomes visible.
                mAllCubeSol[i].transform.parent = mAllCubes[SolPath[i, 0], SolPath[i, 1]].transform;
                mAllCubeSol[i].SetActiveRecursively(false);
            }
            i++;
        }
    }

    /// <summary>
    /// Depth-first search that extends SolPath from index i, trying east, south, north and west in
    /// that order. Each step marks the direction taken on index i, and marks the opposite direction
    /// on index i+1 so the next cell does not step straight back. Before each direction it checks
    /// whether cell i is the goal (MaxSize-1, MaxSize-1) or Goal is already 1; either case sets
    /// Goal to 1 and unwinds. Example: from (0,0) with the east wall open, SolPath[1] becomes (0,1)
    /// and StackCells[1,3] is set to 1.
    /// </summary>
    public virtual void SolveRecursion(int i)
    {
        if ((SolPath[i, 0] != GlobalVars.MaxSize - 1 || SolPath[i, 1] != GlobalVars.MaxSize - 1) && Goal != 1){
            GoBack = 1;
            // A direction is skipped when its wall bit is set or it was already marked; either way
            // it ends up marked.
            if ((Maze[SolPath[i, 0], SolPath[i, 1]] & E) != 0 || StackCells[i, 1] == 1){
                StackCells[i, 1] = 1;
            }
            else{
                SolPath[i + 1, 0] = SolPath[i, 0];
                SolPath[i + 1, 1] = SolPath[i, 1] + 1;
                StackCells[i, 1] = 1;
                StackCells[i + 1, 3] = 1;
                GoBack = 0;
                SolveRecursion(i + 1);
            }
            if ((SolPath[i, 0] != GlobalVars.MaxSize - 1 || SolPath[i, 1] != GlobalVars.MaxSize - 1) && Goal != 1){
                if ((Maze[SolPath[i, 0], SolPath[i, 1]] & S) != 0 || StackCells[i, 2] == 1){
                    StackCells[i, 2] = 1;
                }
                else{
                    SolPath[i + 1, 0] = SolPath[i, 0] + 1;
                    SolPath[i + 1, 1] = SolPath[i, 1];
                    StackCells[i, 2] = 1;
                    StackCells[i + 1, 0] = 1;
                    GoBack = 0;
                    SolveRecursion(i + 1);
                }
                if ((SolPath[i, 0] != GlobalVars.MaxSize - 1 || SolPath[i, 1] != GlobalVars.MaxSize - 1) && Goal != 1){
                    if ((Maze[SolPath[i, 0], SolPath[i, 1]] & N) != 0 || StackCells[i, 0] == 1){
                        StackCells[i, 0] = 1;
                    }
                    else{
                        SolPath[i + 1, 0] = SolPath[i, 0] - 1;
                        SolPath[i + 1, 1] = SolPath[i, 1];
                        StackCells[i, 0] = 1;
                        StackCells[i + 1, 2] = 1;
                        GoBack = 0;
                        SolveRecursion(i + 1);
                    }
                    if ((SolPath[i, 0] != GlobalVars.MaxSize - 1 || SolPath[i, 1] != GlobalVars.MaxSize - 1) && Goal != 1){
                        if ((Maze[SolPath[i, 0], SolPath[i, 1]] & W) != 0 || StackCells[i, 3] == 1){
                            StackCells[i, 3] = 1;
                        }
                        else{
                            SolPath[i + 1, 0] = SolPath[i, 0];
                            SolPath[i + 1, 1] = SolPath[i, 1] - 1;
                            StackCells[i, 3] = 1;
                            StackCells[i + 1, 1] = 1;
                            GoBack = 0;
                            SolveRecursion(i + 1);
                        }
                        if ((SolPath[i, 0] != GlobalVars.MaxSize - 1 || SolPath[i, 1] != GlobalVars.MaxSize - 1) && Goal != 1){
                            // Every direction at this index is used up without reaching the goal,
                            // so its flags are cleared; a later cell written to the same path
                            // index then starts with no directions marked.
                            if (GoBack == 1){
                                StackCells[i, 0] = 0;
                                StackCells[i, 1] = 0;
                                StackCells[i, 2] = 0;
                                StackCells[i, 3] = 0;
                            }
                        }
                        else{
                            Goal = 1;
                            GoBack = 0;
                        }
                    }
                    else{
                        Goal = 1;
                        GoBack = 0;
                    }
                }
                else{
                    Goal = 1;
                    GoBack = 0;
                }
            }
            else{
                Goal = 1;
                GoBack = 0;
            }
        }
        else{
            Goal = 1;
            GoBack = 0;
        }
    }

    /// <summary>
    /// Sets up a new maze of the current GlobalVars.MaxSize. Old clones are removed first, using
    /// the previous ROWS and COLS, before the arrays are replaced. The flag and exit go to cell
    /// (MaxSize-1, MaxSize-1), and the player and the map marker go to cell (0,0).
    /// </summary>
    public virtual void StartNew(int vSize)
    {
        ClearMaze();
        ClearSol();
        mAllCubes = new GameObject[(int)GlobalVars.MaxSize, (int)GlobalVars.MaxSize];
        mAllMaps = new GameObject[(int)GlobalVars.MaxSize, (int)GlobalVars.MaxSize];
        mAllMapSol = new GameObject[(int)(GlobalVars.MaxSize * GlobalVars.MaxSize)];
        mAllCubeSol = new GameObject[(int)(GlobalVars.MaxSize * GlobalVars.MaxSize)];
        mAllCubeSolGrid = new int[(int)GlobalVars.MaxSize, (int)GlobalVars.MaxSize];
        SetTopCamera();
        SetPlaneSize();
        // vSize is used only for the static-object count, while the grid itself uses MaxSize; Main
        // passes MaxSize for both.
        GlobalVars.NbrOfStaticObj = vSize * vSize * MaxPctStatObjects / 100;
        mStaticObj = new GameObject[GlobalVars.NbrOfStaticObj];
        // compute has to run before DrawMaze, because it sets ROWS, COLS and Maze.
        compute();
        DrawMaze();
        int i;
        int j;
        Vector3 position = MapFlag.transform.position;
        position.x = GetWorldCoord(GlobalVars.MaxSize - 1, "x");
        position.z = GetWorldCoord(GlobalVars.MaxSize - 1, "y");
        MapFlag.transform.position = position;
        position = MapMe.transform.position;
        position.x = GetWorldCoord(0, "x");
        position.z = GetWorldCoord(0, "y");
        MapMe.transform.position = position;
        position = oFirstPerson.transform.position;
        position.x = GetWorldCoord(0, "x");
        position.z = GetWorldCoord(0, "y");
        oFirstPerson.transform.position = position;
        position = oExit.transform.position;
        position.x = GetWorldCoord(GlobalVars.MaxSize - 1, "x");
        position.z = GetWorldCoord(GlobalVars.MaxSize - 1, "y");
        oExit.transform.position = position;
        // Allocated last; every entry starts at -1, so the first Refresh finds an empty list.
        VisibleCell = new int[(int)(GlobalVars.MaxSize * GlobalVars.MaxSize), 2];
        for (i = 0; i < GlobalVars.MaxSize * GlobalVars.MaxSize; i++){
            for (j = 0; j < 2; j++){
                VisibleCell[i, j] = -1;
            }
        }
    }

    /// <summary>
    /// Sets a fixed orthographic size for grid sizes 5, 7, 10, 14, 20 and 30; any other size leaves
    /// the camera as it is.
    /// </summary>
    public virtual void SetTopCamera()
    {
        float size = GlobalVars.MaxSize;
        if (size == 5){
            topCamera.orthographicSize = 34;
        }
        else if (size == 7){
            topCamera.orthographicSize = 50;
        }
        else if (size == 10){
            topCamera.orthographicSize = 65;
        }
        else if (size == 14){
            topCamera.orthographicSize = 71;
        }
        else if (size == 20){
            topCamera.orthographicSize = 101;
        }
        else if (size == 30){
            topCamera.orthographicSize = 151;
        }
    }

    /// <summary>
    /// Destroys the cube and map clone of every cell, then sets the current cell to -1 so the next
    /// Update triggers a Refresh.
    /// </summary>
    public virtual void ClearMaze()
    {
        int i;
        int j;
        for (i = 0; i < ROWS; i++){
            for (j = 0; j < COLS; j++){
                UnityEngine.Object.Destroy(mAllCubes[i, j]);
                UnityEngine.Object.Destroy(mAllMaps[i, j]);
            }
        }
        CurrentRow = CurrentCol = -1;
    }

    /// <summary>
    /// Scales the ground plane by the grid size. The map background is sized to the screen: the
    /// world points of pixels (0,0) and (1,1) differ by the world size of one pixel, and that size
    /// times the screen width and height gives the area the top camera sees, divided by 10 for the
    /// scale.
    /// </summary>
    public virtual void SetPlaneSize()
    {
        var scale = mPlane.transform.localScale;
        scale.x = GlobalVars.MaxSize;
        scale.z = GlobalVars.MaxSize;
        mPlane.transform.localScale = scale;
        var pixelStart = topCamera.ScreenToWorldPoint(new Vector3(0, 0, 16));
        var pixelEnd = topCamera.ScreenToWorldPoint(new Vector3(1, 1, 16));
        var position = mMapBackground.transform.position;
        position.z = 0;
        position.x = 0;
        mMapBackground.transform.position = position;
        scale = mMapBackground.transform.localScale;
        scale.x = (pixelEnd.x - pixelStart.x) * Screen.width / 10;
        scale.z = (pixelEnd.z - pixelStart.z) * Screen.height / 10;
        mMapBackground.transform.localScale = scale;
    }

    /// <summary>
    /// Converts a column (type "x") or a row (any other type) into a world x or z. Columns grow
    /// toward +x and rows grow toward -z, so the two formulas are mirror images of each other.
    /// </summary>
    public virtual float GetWorldCoord(float x, string vType)
    {
        return vType != "x" ? (GlobalVars.MaxSize / 2 - GlobalVars.UnitSize / 20 - x) * 10 : (GlobalVars.UnitSize / 20 - GlobalVars.MaxSize / 2 + x) * 10;
    }

    /// <summary>
    /// Inverse of GetWorldCoord for 10-unit cells. Example with MaxSize 10: x = -45 gives
    /// floor(-4.5 + 5) = column 0, and z = -45 gives floor(5 + 4.5) = row 9.
    /// </summary>
    public virtual int GetMazeCoord(float x, float y, string vType){
        return vType != "x" ? (int) Mathf.Floor(GlobalVars.MaxSize / 2 - y / 10) : (int) Mathf.Floor(x / 10 + GlobalVars.MaxSize / 2);
    }

    /// <summary>
    /// Clones one cube and one map tile per cell. Four base shapes are used (no walls, one wall,
    /// two opposite walls, two adjacent walls, three walls), turned about Y; each 90-degree turn
    /// moves the walls one step from N to E to S to W. For example, the one-wall shape turned 180
    /// degrees stands for the S value 4.
    /// </summary>
    public virtual void DrawMaze()
    {
        int i;
        int j;
        i = 0;
        while (i < ROWS){
            j = 0;
            while (j < COLS)
            {
                var walls = Maze[i, j];
                var cubePos = new Vector3(GetWorldCoord(j, "x"), CubeZPos, GetWorldCoord(i, "y"));
                var mapPos = new Vector3(GetWorldCoord(j, "x"), 11, GetWorldCoord(i, "y"));
                if (walls == 0){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNone, cubePos, Quaternion.identity);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNone, mapPos, Quaternion.identity);
                }
                else if (walls == N){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeN, cubePos, Quaternion.identity);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapN, mapPos, Quaternion.identity);
                }
                else if (walls == E){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeN, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 90, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapN, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 90, 0);
                }
                else if (walls == W){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeN, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 270, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapN, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 270, 0);
                }
                else if (walls == S){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeN, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 180, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapN, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 180, 0);
                }
                else if (walls == N + E){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNW, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 90, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNW, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 90, 0);
                }
                else if (walls == N + W){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNW, cubePos, Quaternion.identity);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNW, mapPos, Quaternion.identity);
                }
                else if (walls == N + S){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNS, cubePos, Quaternion.identity);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNS, mapPos, Quaternion.identity);
                }
                else if (walls == E + W){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNS, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 90, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNS, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 90, 0);
                }
                else if (walls == E + S){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNW, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 180, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNW, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 180, 0);
                }
                else if (walls == W + S){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeNW, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 270, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapNW, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 270, 0);
                }
                else if (walls == N + E + W){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeSNE, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 270, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapSNE, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 270, 0);
                }
                else if (walls == N + E + S){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeSNE, cubePos, Quaternion.identity);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapSNE, mapPos, Quaternion.identity);
                }
                else if (walls == N + S + W){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeSNE, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 180, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapSNE, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 180, 0);
                }
                else if (walls == S + E + W){
                    mAllCubes[i, j] = (GameObject) UnityEngine.Object.Instantiate(oCubeSNE, cubePos, Quaternion.identity);
                    mAllCubes[i, j].transform.Rotate(0, 90, 0);
                    mAllMaps[i, j] = (GameObject) UnityEngine.Object.Instantiate(oMapSNE, mapPos, Quaternion.identity);
                    mAllMaps[i, j].transform.Rotate(0, 90, 0);
                }
                // Every cube starts hidden; only ShowCell reveals cubes.
                mAllCubes[i, j].SetActiveRecursively(false);
                // Map tiles for rows 0 to ROWS/2 go under ZZMap1 and the rest under ZZMap2, and
                // each group is then passed to its CombineChildren component.
                if (i <= ROWS / 2){
                    mAllMaps[i, j].transform.parent = oZZMap1.transform;
                }
                else{
                    mAllMaps[i, j].transform.parent = oZZMap2.transform;
                }
                j++;
            }
            i++;
        }
        var combineChildren=(CombineChildren)oZZMap1.GetComponent("CombineChildren");
        combineChildren.Combine();
        combineChildren=(CombineChildren)oZZMap2.GetComponent("CombineChildren");
        combineChildren.Combine();
        int row;
        int col;
        if (StatObj != null && StatObj.Length > 0){
            i = 0;
            // Places NbrOfStaticObj - 1 clones. Range with int bounds excludes the maximum, so
            // rows and columns are drawn from 0 to ROWS-2 and 0 to COLS-2, and the last row and
            // last column never get one.
            while (i < GlobalVars.NbrOfStaticObj - 1){
                j = UnityEngine.Random.Range(0, StatObj.Length);
                row = UnityEngine.Random.Range(0, ROWS - 1);
                col = UnityEngine.Random.Range(0, COLS - 1);
                mStaticObj[i] = (GameObject) UnityEngine.Object.Instantiate(StatObj[j], new Vector3(GetWorldCoord(col, "x"), StatObj[j].transform.position.y, GetWorldCoord(row, "y")), Quaternion.identity);
                mStaticObj[i].transform.parent = mAllCubes[row, col].transform;
                // The clone is parented to the hidden cell cube and hidden with it, so it appears
                // only when that cell is shown.
                mAllCubes[row, col].SetActiveRecursively(false);
                i++;
            }
            i = 0;
            // The templates are hidden and destroyed once cloning is done.
            while (i < StatObj.Length){
                StatObj[i].SetActiveRecursively(false);
                UnityEngine.Object.Destroy(StatObj[i]);
                i++;
            }
        }
        // Each egg cell is drawn again until it avoids the start cell (0,0), the exit cell and the
        // earlier eggs. These loops end only if the grid has at least five cells.
        bool isFreeCell = false;
        while (true){
            mEggsX[0] = UnityEngine.Random.Range(0, COLS);
            mEggsY[0] = UnityEngine.Random.Range(0, ROWS);
            isFreeCell = true;
            if (mEggsX[0] == 0 && mEggsY[0] == 0){
                isFreeCell = false;
            }
            if (mEggsX[0] == COLS - 1 && mEggsY[0] == ROWS - 1){
                isFreeCell = false;
            }
            if (isFreeCell){
                break;
            }
        }
        while (true){
            mEggsX[1] = UnityEngine.Random.Range(0, COLS);
            mEggsY[1] = UnityEngine.Random.Range(0, ROWS);
            isFreeCell = true;
            if (mEggsX[1] == 0 && mEggsY[1] == 0){
                isFreeCell = false;
            }
            if (mEggsX[1] == COLS - 1 && mEggsY[1] == ROWS - 1){
                isFreeCell = false;
            }
            if (mEggsX[1] == mEggsX[0] && mEggsY[1] == mEggsY[0]){
                isFreeCell = false;
            }
            if (isFreeCell){
                break;
            }
        }
        while (true){
            mEggsX[2] = UnityEngine.Random.Range(0, COLS);
            mEggsY[2] = UnityEngine.Random.Range(0, ROWS);
            isFreeCell = true;
            if (mEggsX[2] == 0 && mEggsY[2] == 0){
                isFreeCell = false;
            }
            if (mEggsX[2] == COLS - 1 && mEggsY[2] == ROWS - 1){
                isFreeCell = false;
            }
            if (mEggsX[2] == mEggsX[0] && mEggsY[2] == mEggsY[0]){
                isFreeCell = false;
            }
            if (mEggsX[2] == mEggsX[1] && mEggsY[2] == mEggsY[1]){
                isFreeCell = false;
            }
            if (isFreeCell){
                break;
            }
        }
        // The eggs are placed at cube height in the centre of their chosen cells.
        Eggs[0].transform.position = new Vector3(GetWorldCoord(mEggsX[0], "x"), CubeZPos, GetWorldCoord(mEggsY[0], "y"));
        Eggs[1].transform.position = new Vector3(GetWorldCoord(mEggsX[1], "x"), CubeZPos, GetWorldCoord(mEggsY[1], "y"));
        Eggs[2].transform.position = new Vector3(GetWorldCoord(mEggsX[2], "x"), CubeZPos, GetWorldCoord(mEggsY[2], "y"));
    }

    /// <summary>
    /// Inclusive at both ends, because the int overload of Random.Range excludes its maximum:
    /// randint(0, 4) returns 0 to 4.
    /// </summary>
    public virtual int randint(int beg, int end){
        return UnityEngine.Random.Range(beg, end + 1);
    }

    /// <summary>
    /// Makes the grid square at MaxSize and resets every cell to all walls. The maze is carved when
    /// Params3[1] is not "1". Otherwise LoadMaze is asked for the sublevel, and a result of 0 falls
    /// back to carving, while any other result takes GlobalVars.Maze as it is. Both paths then go
    /// through finish_maze.
    /// </summary>
    public virtual void compute()
    {
        ROWS = (int)GlobalVars.MaxSize;
        COLS = (int)GlobalVars.MaxSize;
        init_cells();
        if (GlobalVars.Params3[1] != "1"){
            generate_maze();
        }
        else if (GlobalVars.instance.LoadMaze(GlobalVars.CurrentSubLevelNbr) == 0) {
            generate_maze();
        } else {
            Maze = GlobalVars.Maze;
        }
        finish_maze();
    }

    /// <summary>
    /// Removes the walls between the four cells of the bottom-right 2 by 2 block, turning it into
    /// one open room around the exit. Each wall is removed only if its bit is set, so a maze that
    /// already went through this step stays the same. The grid needs at least 2 rows and 2 columns.
    /// The result is stored in GlobalVars.Maze and saved for the current sublevel.
    /// </summary>
    public virtual void finish_maze()
    {
        if ((Maze[ROWS - 1, COLS - 1] & W) != 0){
            Maze[ROWS - 1, COLS - 1] -= W;
        }
        if ((Maze[ROWS - 1, COLS - 1] & N) != 0){
            Maze[ROWS - 1, COLS - 1] = Maze[ROWS - 1, COLS - 1] - N;
        }
        if ((Maze[ROWS - 1, COLS - 2] & E) != 0){
            Maze[ROWS - 1, COLS - 2] -= E;
        }
        if ((Maze[ROWS - 1, COLS - 2] & N) != 0){
            Maze[ROWS - 1, COLS - 2] -= N;
        }
        if ((Maze[ROWS - 2, COLS - 1] & W) != 0){
            Maze[ROWS - 2, COLS - 1] -= W;
        }
        if ((Maze[ROWS - 2, COLS - 1] & S) != 0){
            Maze[ROWS - 2, COLS - 1] -= S;
        }
        if ((Maze[ROWS - 2, COLS - 2] & E) != 0){
            Maze[ROWS - 2, COLS - 2] -= E;
        }
        if ((Maze[ROWS - 2, COLS - 2] & S) != 0){
            Maze[ROWS - 2, COLS - 2] = Maze[ROWS - 2, COLS - 2] - S;
        }
        GlobalVars.Maze = Maze;
        GlobalVars.instance.SaveMaze(GlobalVars.CurrentSubLevelNbr);
    }

    /// <summary>
    /// Every cell starts at 15 (all walls); generate_maze treats a value of 15 as a cell it has not
    /// entered yet.
    /// </summary>
    public virtual void init_cells()
    {
        int row;
        int col;
        Maze = new int[ROWS, COLS];
        row = 0;
        while (row < ROWS){
            col = 0;
            while (col < COLS){
                Maze[row, col] = N + E + S + W;
                col++;
            }
            row++;
        }
        Stack = new int[ROWS * COLS, 2];
        row = 0;
        while (row < ROWS * COLS){
            col = 0;
            while (col < 2){
                Stack[row, col] = 0;
                col++;
            }
            row++;
        }
    }

    /// <summary>
    /// Randomized depth-first carving. From the current cell it lists the neighbours that are
    /// inside the grid and still at 15, picks one at random, removes the shared wall from both
    /// cells, pushes the current cell and moves on. With no such neighbour it pops back. The loop
    /// ends once every cell has been entered, which leaves exactly one path between any two cells.
    /// </summary>
    public virtual void generate_maze(){
        int row;
        int col;
        int[] curr = null;
        row = randint(0, ROWS - 1);
        col = randint(0, COLS - 1);
        curr = new int[] {row, col};
        int visited = 1;
        int totalCells = ROWS*COLS;
        int top = 0;
        int [] dRow = new int[]{-1, 0, 1, 0};
        int [] dCol = new int[]{0, 1, 0, -1};
        int [] nRow = new int[4];
        int [] nCol = new int[4];
        while (visited < totalCells){
            var count = 0;
            var k = 0;
            while (k < 4){
                row = curr[0] + dRow[k];
                col = curr[1] + dCol[k];
                // Entering a cell always removes at least one of its walls, so a value of 15 means
                // the cell has not been entered yet.
                if (0 <= row && row < ROWS && 0 <= col && col < COLS && Maze[row, col] == N + E + S + W)
                {
                    nRow[count] = row;
                    nCol[count] = col;
                    count++;
                }
                k++;
            }
            if (count > 0)
            {
                k = randint(0, count - 1);
                // Subtracting is safe because the neighbour still has all four walls, and the
                // current cell's wall toward an unentered neighbour has not been removed yet.
                // Example: from (2,3) to (2,4), (2,3) loses E and (2,4) loses W.
                if (nRow[k] - curr[0] == 0){//Remove the wall that separate the 2 cells 
                    row = nRow[k];
                    if (nCol[k] > curr[1]) //right
                    {
                        col = curr[1];
                        Maze[row, col] = Maze[row, col] - E; //remove the right
                        col = nCol[k];
                        Maze[row, col] = Maze[row, col] - W; //remove the left
                    }
                    else //left
                    {
                        col = curr[1];
                        Maze[row, col] = Maze[row, col] - W; //remove the left
                        col = nCol[k];
                        Maze[row, col] = Maze[row, col] - E; //remove the right
                    }
                }
                else //vertical
                {
                    col = nCol[k];
                    if (nRow[k] > curr[0]) //South
                    {
                        row = curr[0];
                        Maze[row, col] = Maze[row, col] - S; //remove the bottom
                        row = nRow[k];
                        Maze[row, col] = Maze[row, col] - N; //remove the top
                    }
                    else //North
                    {
                        row = curr[0];
                        Maze[row, col] = Maze[row, col] - N; //remove the top
                        row = nRow[k];
                        Maze[row, col] = Maze[row, col] - S; //remove the bottom
                    }
                }
                // The push happens before curr moves, so the stack holds the cell to return to; at
                // most ROWS*COLS-1 pushes happen, which fits the Stack rows.
                top = top + 1;
                Stack[top, 0] = curr[0];
                Stack[top, 1] = curr[1];
                curr[0] = nRow[k];
                curr[1] = nCol[k];
                visited = visited + 1;
            }
            else{
                // No unentered neighbour is left, so the walk returns to the cell that led here.
                curr[0] = Stack[top, 0]; 
                curr[1] = Stack[top, 1]; 
                top = top - 1;
            }
        }
    }

    /// <summary>
    /// Finds the player and the prefab templates by name, passes the tap-inversion setting to
    /// TapToMove, hides every template so only clones appear, and hides the solution button until
    /// Update shows it again. It then marks the game as Playing and builds the first maze. Update
    /// depends on oFirstPerson and on the arrays set up here.
    /// </summary>
    public virtual void Main()
    {
        oFirstPerson = GameObject.Find("First Person");
        oTabToMove = (TapToMove) oFirstPerson.GetComponent("TapToMove");
        oTabToMove.kInverse = GlobalVars.IsTabRevert;
        oCubeNS = GameObject.Find("CubeNS");
        oCubeNW = GameObject.Find("CubeNW");
        oCubeN = GameObject.Find("CubeN");
        oCubeNone = GameObject.Find("CubeNone");
        oCubeSNE = GameObject.Find("CubeSNE");
        oZZMap1 = GameObject.Find("ZZMap1");
        oZZMap2 = GameObject.Find("ZZMap2");
        oMapNS = GameObject.Find("MapNS");
        oMapNW = GameObject.Find("MapNW");
        oMapN = GameObject.Find("MapN");
        oMapNone = GameObject.Find("MapNone");
        oMapSNE = GameObject.Find("MapSNE");
        mPlane = GameObject.Find("Plane");
        mMapBackground = GameObject.Find("MapBackground");
        mEggsX = new int[3];
        mEggsY = new int[3];
        oCubeNS.SetActiveRecursively(false);
        oCubeNW.SetActiveRecursively(false);
        oCubeN.SetActiveRecursively(false);
        oCubeNone.SetActiveRecursively(false);
        oCubeSNE.SetActiveRecursively(false);
        oMapNS.SetActiveRecursively(false);
        oMapNW.SetActiveRecursively(false);
        oMapN.SetActiveRecursively(false);
        oMapNone.SetActiveRecursively(false);
        oMapSNE.SetActiveRecursively(false);
        MapSol.SetActiveRecursively(false);
        CubeSol.SetActiveRecursively(false);
        BtnSol.SetActiveRecursively(false);
        GlobalVars.ActiveView = (int)ViewMaze.OuterView;
        GlobalVars.CurrentStatus = GameStatus.Playing;
        StartNew((int)GlobalVars.MaxSize);
    }
}
