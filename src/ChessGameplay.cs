/*
 * Holds the player's HP, gold, level and exp, rolls the five-slot shop and refreshes the HUD every
 * frame. Start keeps raw tier percentages for the labels, records the starting ChessPool counts as
 * ChessPoolMax, and then makes Tier*Chance cumulative for ChessIndexPlease. ChessEnemyAI reads
 * both pool arrays through this component and decrements ChessPool. CheckGold and MinusGold take a
 * shop slot index into ChessPack.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ChessGameplay : MonoBehaviour
{
    public int Level;
    public int Exp;
    public int Hp;
    public int Gold;

    /// <summary>
    /// Raw per-level percentages for display, kept because Start makes the public arrays
    /// cumulative; copying 10 levels means each public array needs at least 10 entries.
    /// </summary>
    private int[] _Tier1Chance = new int[10];
    private int[] _Tier2Chance = new int[10];
    private int[] _Tier3Chance = new int[10];
    private int[] _Tier4Chance = new int[10];
    private int[] _Tier5Chance = new int[10];

    public ChessData Data;
    public ChessRounds Rounds;
    public FieldData Field;

    public int[] ChessPool;
    public int[] ChessPoolMax;

    public int[] Tier1Chance;
    public int[] Tier2Chance;
    public int[] Tier3Chance;
    public int[] Tier4Chance;
    public int[] Tier5Chance;

    public int[] ChessOfTiersNums;

    public int[] ChessPack;

    public bool[] EnabledSlots;

    public TextMeshProUGUI T_HP;
    public TextMeshProUGUI T_Gold;
    public TextMeshProUGUI T_Level;
    public TextMeshProUGUI T_Exp;
    public TextMeshProUGUI T_Chess;
    public TextMeshProUGUI T_Round;

    public TextMeshProUGUI T_Chance1;
    public TextMeshProUGUI T_Chance2;
    public TextMeshProUGUI T_Chance3;
    public TextMeshProUGUI T_Chance4;
    public TextMeshProUGUI T_Chance5;

    public int[] ExpLevels;

    private void Start()
    {
        for (int i = 0; i < _Tier1Chance.Length; i++)
        {
            _Tier1Chance[i] = Tier1Chance[i];
            _Tier2Chance[i] = Tier2Chance[i];
            _Tier3Chance[i] = Tier3Chance[i];
            _Tier4Chance[i] = Tier4Chance[i];
            _Tier5Chance[i] = Tier5Chance[i];
        }
        // Starting pool sizes become the maxima, so CheckPool's ratio is always relative to the
        // initial count.
        for (int i = 0; i < ChessPoolMax.Length; i++)
        {
            ChessPoolMax[i] = ChessPool[i];
        }

        for (int i = 0; i < Tier1Chance.Length; i++)
        {
            Tier2Chance[i] += Tier1Chance[i];
            Tier3Chance[i] += Tier2Chance[i];
            Tier4Chance[i] += Tier3Chance[i];
            Tier5Chance[i] += Tier4Chance[i];


        }
    }

    /// <summary>
    /// Sets Level to the bracket i with ExpLevels[i] &lt;= Exp &lt; ExpLevels[i+1]; Exp at or past
    /// the last threshold leaves Level unchanged.
    /// </summary>
    public void AddExp(int _Exp)
    {
        Exp += _Exp;
        for (int i = 0; i < ExpLevels.Length - 1; i++)
        {
            if (Exp >= ExpLevels[i] && Exp < ExpLevels[i + 1])
            {
                Level = i;
                break;
            }
        }

    }

    private void Update()
    {
        int ExpInLevel = 0;
        // Progress within the current level: with ExpLevels 0,1,2,4 and Exp 3, Level is 2 and the
        // label reads "( 1 / 2 )". This needs ExpLevels[Level + 1] to exist.
        ExpInLevel = Exp - ExpLevels[Level];

        T_HP.text = Hp.ToString();
        T_Level.text = "Level " + Level.ToString();
        T_Exp.text = "( " + ExpInLevel + " / " + (ExpLevels[Level + 1] -ExpLevels[Level]).ToString() + " )";
        T_Gold.text = Gold.ToString() + " $";
        T_Chess.text = Field.Slots + " / " + Level.ToString();
        // Turns the unit count red when more units are on the field than Level allows.
        if (Field.Slots > Level)
        {
            T_Chess.color = new Color(1f, 0f, 0f); 
        }
        else
        {
            T_Chess.color = new Color(1f, 1f, 1f);
        }
        T_Round.text = "Round " + Rounds.CurrentRound;

        // The chance labels index Level - 1, so they update only from level 1 up.
        if (Level >= 1)
        {
            T_Chance1.text = _Tier1Chance[Level - 1].ToString() + "%";
            T_Chance2.text = _Tier2Chance[Level - 1].ToString() + "%";
            T_Chance3.text = _Tier3Chance[Level - 1].ToString() + "%";
            T_Chance4.text = _Tier4Chance[Level - 1].ToString() + "%";
            T_Chance5.text = _Tier5Chance[Level - 1].ToString() + "%";
        }


    }

    /// <summary>
    /// Re-enables all five shop slots and rolls five fresh offers; ChessPack and EnabledSlots need
    /// at least five entries.
    /// </summary>
    public void FormPack()
    {
        EnabledSlots[0] = true;
        EnabledSlots[1] = true;
        EnabledSlots[2] = true;
        EnabledSlots[3] = true;
        EnabledSlots[4] = true;

        ChessPack[0] = ChessIndexPlease();
        ChessPack[1] = ChessIndexPlease();
        ChessPack[2] = ChessIndexPlease();
        ChessPack[3] = ChessIndexPlease();
        ChessPack[4] = ChessIndexPlease();
    }


    /// <summary>
    /// True when Gold covers the cost of the offer in that slot; MinusGold deducts without
    /// checking, so call this first.
    /// </summary>
    public bool CheckGold(int _Slot)
    {
        bool Money = false;
        if (Gold >= Data.Cost[ChessPack[_Slot]])
        {
            Money = true;
        }
        return Money;
    }

    public void MinusGold(int _Slot)
    {
        Gold -= Data.Cost[ChessPack[_Slot]];
    }

    /// <summary>
    /// Same roll as the opponent's: Roll is 1 to 100, tier n maps to indexes from (n - 1) × 20, and
    /// Level must be at least 1. A pool rejection rerolls both the tier and the unit.
    /// </summary>
    public int ChessIndexPlease()
    {
        int Roll = Random.Range(1, 101);
        int _Tier = 1;
        int Index = 0;

        if (Roll > 0 && Roll <= Tier1Chance[Level - 1])
        {
            _Tier = 1;
            Index = Random.Range(0, ChessOfTiersNums[_Tier - 1]);
        }

        if (Roll > Tier1Chance[Level - 1] && Roll <= Tier2Chance[Level - 1])
        {
            _Tier = 2;
            Index = 20 + Random.Range(0, ChessOfTiersNums[_Tier - 1]);
        }

        if (Roll > Tier2Chance[Level - 1] && Roll <= Tier3Chance[Level - 1])
        {
            _Tier = 3;
            Index = 40 + Random.Range(0, ChessOfTiersNums[_Tier - 1]);
        }

        if (Roll > Tier3Chance[Level - 1] && Roll <= Tier4Chance[Level - 1])
        {
            _Tier = 4;
            Index = 60 + Random.Range(0, ChessOfTiersNums[_Tier - 1]);
        }

        if (Roll > Tier4Chance[Level - 1] && Roll <= 100)
        {
            _Tier = 5;
            Index = 80 + Random.Range(0, ChessOfTiersNums[_Tier - 1]);
        }

        if (!CheckPool(Index))
        {
            Index = ChessIndexPlease();
        }

        return Index;
    }
    
    /// <summary>
    /// Passes with probability ChessPool / ChessPoolMax for that index, so an exhausted unit is
    /// never offered.
    /// </summary>
    bool CheckPool(int _Index)
    {
        bool Passes = true;
        float Dice = Random.Range(0f, 1f);
        float Value = (float)ChessPool[_Index] / ChessPoolMax[_Index];
        if (Dice < Value)
        {
            Passes = true;
        }
        else Passes = false;

        return Passes;
    }




}
