/*
 * Copies FieldData's 6×6 board into this component when a round starts and sorts each occupied
 * cell's ChessLogic into a friend or enemy roster, marking it as fighting. CheckIfFightOver reads
 * only these rosters, so PreRoundCopy must run first in each round, and
 * ChessRounds.FightProcessing decides whether a check counts at all.
 */
using UnityEngine;

/// <summary>
/// The fight's own copy of rows 0-5 and the two rosters of fighting pieces.
/// </summary>
public class GamplayField : MonoBehaviour
{
    public GameObject[,] ArrayOfFigures = new GameObject[6, 6];
    public bool[,] RoundFriends = new bool[6, 6];
    public bool[,] RoundEnemy = new bool[6, 6];
    public int[,] RoundChess = new int[6, 6];
    public ChessLogic[] Friends = new ChessLogic[10];
    public ChessLogic[] Enemies = new ChessLogic[10];

    public void PreRoundCopy()
    {
        FieldData Field = GetComponent<FieldData>();
        // New arrays each round, so pieces from the last round don't stay in a roster. Each side
        // may have at most 10 pieces on the board, or E or F runs past the array's end.
        Friends = new ChessLogic[10];
        Enemies = new ChessLogic[10];
        int F = 0;
        int E = 0;
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                ArrayOfFigures[i, j] = Field.Chess[i, j];
                RoundFriends[i, j] = Field.Friends[i, j];
                RoundEnemy[i, j] = Field.Enemies[i, j];
                RoundChess[i, j] = Field.ArrayOfChess[i, j];

                if (Field.Chess[i, j] != null)
                {
                    ChessLogic Logic = Field.Chess[i, j].GetComponent<ChessLogic>();
                    if (Logic.Enemy)
                    {
                        Enemies[E] = Logic;
                        E++;
                    }
                    else
                    {
                        Friends[F] = Logic;
                        F++;
                    }
                    Logic.OnRoundStart();
                    Logic.FightPhaze = true;
                }
            }
        }
    }

    /// <summary>
    /// When one side has no piece left, the other side's survivors stop and the loser loses one Hp
    /// for each of them.
    /// </summary>
    public void CheckIfFightOver()
    {
        ChessRounds Rounds = GetComponent<ChessRounds>();
        // FightProcessing is cleared before NewRound is called. A later call therefore returns
        // here, so the same fight can't take Hp twice or start a second round.
        if (!Rounds.FightProcessing)
        {
            return;
        }
        int FriendsLeft = Survivors(Friends);
        int EnemiesLeft = Survivors(Enemies);
        if (FriendsLeft > 0 && EnemiesLeft > 0)
        {
            return;
        }
        Rounds.FightProcessing = false;
        foreach (ChessLogic Logic in FriendsLeft > 0 ? Friends : Enemies)
        {
            if (Logic != null)
            {
                Logic.FightPhaze = false;
            }
        }
        // With 0 friends and 3 enemies left, the player's ChessGameplay loses 3 Hp. If both sides
        // are empty, this branch still runs and takes 0, and the loop above stops nothing.
        if (FriendsLeft == 0)
        {
            GetComponent<ChessGameplay>().Hp -= EnemiesLeft;
        }
        else
        {
            GetComponent<ChessEnemyAI>().Hp -= FriendsLeft;
        }
        Rounds.NewRound();
    }

    /// <summary>
    /// Counts the slots that are not null. In Unity a destroyed piece compares equal to null, so it
    /// drops out of the count while its slot still holds the reference.
    /// </summary>
    int Survivors(ChessLogic[] Roster)
    {
        int Count = 0;
        foreach (ChessLogic Logic in Roster)
        {
            if (Logic != null)
            {
                Count++;
            }
        }
        return Count;
    }
}
