using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board: rows 0-2 are the player's side, rows 3-5 the opponent's and row 6 the bench. 666
/// marks an empty cell in Tiers and ArrayOfChess.
/// </summary>
public class FieldData : MonoBehaviour
{
    // 2-D arrays are not serialised, so the 42 cells come from this wrapper's children, row by row.
    public Transform GridsWrapper;
    public Transform[,] Grids = new Transform[7, 6];
    public GameObject[,] Chess = new GameObject[7, 6];
    public bool[,] Friends = new bool[7, 6];
    public bool[,] Enemies = new bool[7, 6];
    public int[,] Tiers = new int[7, 6];
    public int[,] ArrayOfChess = new int[7, 6];
    public int Slots;

    void Start()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                Grids[i, j] = GridsWrapper.GetChild(i * 6 + j);
                Tiers[i, j] = 666;
                ArrayOfChess[i, j] = 666;
            }
        }
    }

    /// <summary>
    /// Counts the friendly pieces on rows 0-2, then refreshes the race and class bonuses.
    /// </summary>
    public void CheckSlots()
    {
        Slots = 0;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (Friends[i, j])
                {
                    Slots++;
                }
            }
        }
        GetComponent<BonusesController>().CheckStuff();
    }

    public bool CheckEmptySlots()
    {
        for (int j = 0; j < 6; j++)
        {
            if (Chess[6, j] == null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A bought piece goes to the first free bench cell; three equal pieces of one tier then become
    /// one of the next tier on the first one's cell.
    /// </summary>
    public void CreateChessByIndex(int Index)
    {
        for (int j = 0; j < 6; j++)
        {
            if (Chess[6, j] == null)
            {
                PlaceChess(Index, 6, j, 1, false);
                break;
            }
        }
        for (int Tier = 1; Tier < 3; Tier++)
        {
            MergeChess(Index, Tier);
        }
        CheckSlots();
    }

    public void CreateEnemyByIndex(int Index, int Row, int Column, int Tier)
    {
        PlaceChess(Index, Row, Column, Tier, true);
    }

    public void DeleteAllEnemies()
    {
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (Enemies[i, j])
                {
                    RemoveChess(i, j);
                }
            }
        }
    }

    /// <summary>
    /// After a fight every friendly piece of rows 0-2 stands again, fresh, on its own cell.
    /// </summary>
    public void PlayerPreRound()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (Friends[i, j])
                {
                    int Index = ArrayOfChess[i, j];
                    int Tier = Tiers[i, j];
                    RemoveChess(i, j);
                    PlaceChess(Index, i, j, Tier, false);
                }
            }
        }
        CheckSlots();
    }

    void MergeChess(int Index, int Tier)
    {
        List<Vector2> Cells = new List<Vector2>();
        for (int i = 0; i < 7; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (Friends[i, j] && ArrayOfChess[i, j] == Index && Tiers[i, j] == Tier && Cells.Count < 3)
                {
                    Cells.Add(new Vector2(i, j));
                }
            }
        }
        if (Cells.Count < 3)
        {
            return;
        }
        foreach (Vector2 Cell in Cells)
        {
            RemoveChess((int)Cell.x, (int)Cell.y);
        }
        PlaceChess(Index, (int)Cells[0].x, (int)Cells[0].y, Tier + 1, false);
    }

    void PlaceChess(int Index, int Row, int Column, int Tier, bool Enemy)
    {
        ChessCreator Creator = GetComponent<ChessCreator>();
        string Name = GetComponent<ChessData>().Name[Index];
        GameObject Piece = Enemy ? Creator.CreateEnemy(Name, Tier, Grids[Row, Column].position) : Creator.CreateChess(Name, Tier, Grids[Row, Column].position);
        ChessLogic Logic = Piece.GetComponent<ChessLogic>();
        Logic.ChessID = Index;
        Logic.Tier = Tier;
        Logic.FieldDat = this;
        Logic.Coordinates = new Vector2(Row, Column);
        Logic.Enemy = Enemy;
        Logic.InitilizeStats();

        Chess[Row, Column] = Piece;
        Friends[Row, Column] = !Enemy;
        Enemies[Row, Column] = Enemy;
        Tiers[Row, Column] = Tier;
        ArrayOfChess[Row, Column] = Index;
    }

    void RemoveChess(int Row, int Column)
    {
        if (Chess[Row, Column] != null)
        {
            Destroy(Chess[Row, Column]);
        }
        Chess[Row, Column] = null;
        Friends[Row, Column] = false;
        Enemies[Row, Column] = false;
        Tiers[Row, Column] = 666;
        ArrayOfChess[Row, Column] = 666;
    }
}
