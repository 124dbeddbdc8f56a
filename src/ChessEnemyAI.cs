/*
 * Plays a computer opponent each round. It earns gold, buys units from a rolled shop, merges
 * triples, fields the best-rated units up to Level and assigns each one a board cell. PreRound is
 * the entry point and runs the steps in a fixed order. FormPack fills ChessPack, ChooseWhatToDo
 * buys onto the ExtraChess bench, GoToTemp pools field and bench into TempChess, MergeChess
 * upgrades triples, ChooseWhatToPlace splits TempChess back into FieldChess and ExtraChess, and
 * ChooseWhereToPlace fills FieldIndexes. In the unit arrays 666 marks an empty slot, and in
 * TempFieldIndexes it marks a taken cell. Purchases decrement Gameplay.ChessPool, which also
 * weights this class's own shop rolls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChessEnemyAI : MonoBehaviour
{
    public int Hp;
    public int Gold;

    public int Exp;
    public int Level;
    /// <summary>
    /// Exp thresholds per level, read by AddExp; they must be ascending.
    /// </summary>
    public int[] ExpLevels;

    /// <summary>
    /// Seven shop offers, rerolled by FormPack each round and read by TimeToBuy.
    /// </summary>
    public int[] ChessPack = new int[7];
    /// <summary>
    /// Fielded units; entry i pairs with FieldIndexes[i] and FieldChessTiers[i], and only the first
    /// Level entries are filled by ChooseWhatToPlace.
    /// </summary>
    public int[] FieldChess = new int[10];
    public int[] ExtraChess = new int[30];
    /// <summary>
    /// Sized 40 so GoToTemp can hold all 10 field slots followed by all 30 bench slots.
    /// </summary>
    public int[] TempChess = new int[40];

    public Vector2[] FieldIndexes = new Vector2[10];
    /// <summary>
    /// Board occupancy scratch grid; ChooseWhereToPlace resets only its 6×6 corner to 0 each round,
    /// and ChooseTempField marks picked cells with 666.
    /// </summary>
    public int[,] TempFieldIndexes = new int[18, 18];

    public int[] FieldChessTiers = new int[10];
    public int[] ExtraChessTiers = new int[30];
    public int[] TempChessTiers = new int[40];

    /// <summary>
    /// Per-slot score for TempChess, rebuilt by ChooseWhatToPlace; 0 for empty or already picked
    /// entries.
    /// </summary>
    public int[] TempRating = new int[40];

    public ChessData Data;
    public ChessGameplay Gameplay;
    public BonusesController Bonuses;

    public TextMeshProUGUI HpT;

    /// <summary>
    /// Units per tier, used as the exclusive upper bound of the in-tier roll, so each value should
    /// be at most 20.
    /// </summary>
    public int[] ChessOfTiersNums;

    public string FavoriteRace;
    public string SecondaryRace;
    public string FavoriteClass;
    public string SecondaryClass;
    public string FavoriteDemon;
    /// <summary>
    /// Filled by TimeToBuy from the first offer it sees while this is blank, then kept.
    /// </summary>
    public string FavoriteRandom;

    public string[] AllRaces;
    public string[] AllClasses;
    public string[] AllDemons;

    /// <summary>
    /// Per-level tier percentages; Start turns them into running totals.
    /// </summary>
    public int[] Tier1Chance;
    public int[] Tier2Chance;
    public int[] Tier3Chance;
    public int[] Tier4Chance;
    public int[] Tier5Chance;

    void Start()
    {

        FavoriteRace = AllRaces[Random.Range(0, AllRaces.Length)];
        SecondaryRace = AllRaces[Random.Range(0, AllRaces.Length)];
        FavoriteClass = AllClasses[Random.Range(0, AllClasses.Length)];
        // SecondaryClass only changes from "Warrior" when FavoriteClass also came out as
        // "Warrior".
        SecondaryClass = "Warrior";
        FavoriteDemon = AllDemons[Random.Range(0, AllDemons.Length)];


        // Rerolls use an upper bound of Length - 1, and since the int form of Random.Range
        // excludes its maximum, the last entry of AllRaces is not picked by a reroll.
        while (FavoriteRace == "Dwarf" || FavoriteRace == "Dragon" || FavoriteRace == "Demon" || FavoriteRace == "Satyr")
        {
            FavoriteRace = AllRaces[Random.Range(0, AllRaces.Length - 1)];
        }
        if (SecondaryRace == FavoriteRace)
        {
            while (SecondaryRace == FavoriteRace)
            {
                SecondaryRace = AllRaces[Random.Range(0, AllRaces.Length - 1)];
            }
        }
        if (SecondaryClass == FavoriteClass)
        {
            while (SecondaryClass == FavoriteClass)
            {
                SecondaryClass = AllClasses[Random.Range(0, AllClasses.Length)];
            }
        }

        // Turns percentages into cumulative thresholds per level, for example 50,30,15,5,0
        // becoming 50,80,95,100,100. ChessIndexPlease compares rolls against these totals, so this
        // must run exactly once, and the five arrays need at least Tier1Chance.Length entries.
        for (int i = 0; i < Tier1Chance.Length; i++)
        {
            Tier2Chance[i] += Tier1Chance[i];
            Tier3Chance[i] += Tier2Chance[i];
            Tier4Chance[i] += Tier3Chance[i];
            Tier5Chance[i] += Tier4Chance[i];
        }
    }

    public void RefreshTexts()
    {
        HpT.text = Hp.ToString();
    }

    /// <summary>
    /// Pushes Hp to its label every frame.
    /// </summary>
    void Update()
    {
        RefreshTexts();
    }

    public void PreRound(int Round)
    {
        //GAINING GOLD

        Gold += Mathf.FloorToInt(Gold / 10);

        if (Round == 1)
        {
            Gold += 1;
        }

        if (Round == 2)
        {
            Gold += 2;
        }

        if (Round == 3)
        {
            Gold += 2;
        }

        if (Round == 4)
        {
            Gold += 2;
        }

        // Income stacks from round 5 onward, for example 5 at round 6, 7 at round 8 and 10 at
        // round 12.
        if (Round >= 5)
        {
            Gold += 5;
        }

        if (Round >= 8)
        {
            Gold += 2;
        }

        if (Round >= 12)
        {
            Gold += 3;
        }

        // AddExp comes before FormPack because the roll reads Tier*Chance[Level - 1], so Level
        // must be at least 1 by then.
        AddExp(1);

        FormPack();

        // The 100 cap applies after income and before any spending.
        if (Gold > 100)
        {
            Gold = 100;
        }

        // Old enemy units are cleared first so that CreateFieldChess or SpawnCreeps rebuilds the
        // board from scratch.
        DeleteFieldChess();
        // The planning steps share the TempChess, ExtraChess and FieldChess arrays and must run in
        // this order; they run even on creep rounds, so the army keeps growing between fights.
        ChooseWhatToDo(Round);
        GoToTemp();
        MergeChess();
        ChooseWhatToPlace();
        ChooseWhereToPlace();

        // On rounds 1, 2, 3, 10, 15, 20, 25 and 30 fixed creeps are spawned instead of the planned
        // army, and Bonuses.CheckStuff is skipped.
        bool SpawnArmy = true;

        if (Round == 1)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 2)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 3)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 10)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 15)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 20)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 25)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (Round == 30)
        {
            SpawnArmy = false;
            SpawnCreeps(Round);
        }
        if (SpawnArmy)
        {
            CreateFieldChess();
            Bonuses.CheckStuff();
        }
    }

    void DeleteFieldChess()
    {
        Data.GetComponent<FieldData>().DeleteAllEnemies();
    }

    /// <summary>
    /// Spawns every non-empty field slot at its assigned cell and tier; the x and y of FieldIndexes
    /// are truncated to ints.
    /// </summary>
    void CreateFieldChess()
    {
        for (int i = 0; i < FieldChess.Length; i++)
        {
            if (FieldChess[i] != 666)
            {
                Data.GetComponent<FieldData>().CreateEnemyByIndex(FieldChess[i], (int)FieldIndexes[i].x, (int)FieldIndexes[i].y, FieldChessTiers[i]);
            }
        }
    }

    /// <summary>
    /// Places fixed unit indexes at fixed cells, all at tier 1; any round without a block here
    /// spawns nothing.
    /// </summary>
    public void SpawnCreeps(int _Round)
    {
        if (_Round == 1)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(120, 3, 2, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(120, 3, 3, 1);
        }
        if (_Round == 2)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(122, 3, 2, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(121, 4, 2, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(121, 4, 3, 1);
        }
        if (_Round == 3)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(122, 3, 2, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(122, 3, 3, 1);

            
            Data.GetComponent<FieldData>().CreateEnemyByIndex(120, 4, 1, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(120, 4, 4, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(121, 5, 2, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(121, 5, 3, 1);
        }
        if (_Round == 10)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(123, 4, 1, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(124, 4, 2, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(124, 4, 3, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(123, 4, 4, 1);
        }
        if (_Round == 15)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(125, 5, 0, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(125, 4, 1, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(125, 5, 2, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(125, 5, 4, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(125, 4, 5, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(126, 5, 3, 1);

        }
        if (_Round == 20)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(127, 4, 1, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(128, 4, 4, 1);

            
        }
        if (_Round == 25)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(129, 4, 1, 1);

            Data.GetComponent<FieldData>().CreateEnemyByIndex(130, 4, 4, 1);

        }
        if (_Round == 30)
        {
            Data.GetComponent<FieldData>().CreateEnemyByIndex(131, 4, 0, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(132, 4, 3, 1);
            Data.GetComponent<FieldData>().CreateEnemyByIndex(131, 4, 5, 1);
        }
    }

    /// <summary>
    /// Returns the first free cell in Row between columns Min and Max inclusive. If none is free it
    /// tries Row + 1, then row 5, and marks the chosen cell 666 so that later calls skip it.
    /// Callers pass rows 3 to 5, so a real pick is not (0,0), which lets (0,0) mean that nothing
    /// has been found yet. If every scan fails, (0,0) itself is marked and returned.
    /// </summary>
    Vector2 ChooseTempField(int Row, int Min, int Max)
    {
        Vector2 Vec = new Vector2(0, 0);

        for (int i = Min; i <= Max; i++)
        {
            if (TempFieldIndexes[Row, i] != 666)
            {
                Vec = new Vector2(Row, i);
                break;
            }
        }
        if (Vec.x == 0 && Vec.y == 0)
        {
            for (int i = Min; i <= Max; i++)
            {
                if (TempFieldIndexes[Row + 1, i] != 666)
                {
                    Vec = new Vector2(Row + 1, i);
                    break;
                }
            }
        }
        if (Vec.x == 0 && Vec.y == 0)
        {
            for (int i = Min; i <= Max; i++)
            {
                if (TempFieldIndexes[5, i] != 666)
                {
                    Vec = new Vector2(5, i);
                    break;
                }
            }
        }
        TempFieldIndexes[(int)Vec.x, (int)Vec.y] = 666;
        return Vec;
    }

    /// <summary>
    /// True when at least one cell in Row between Min and Max inclusive is not 666.
    /// </summary>
    bool CheckIfThereAreSlots(int Row, int Min, int Max)
    {
        bool Slots = false;

        for (int i = Min; i <= Max; i++)
        {
            if (TempFieldIndexes[Row, i] != 666)
            {
                Slots = true;
            }
        }
        return Slots;
    }

    /// <summary>
    /// Sets cell values to 0 (free) before placing any units, so that the previous round's picks do
    /// not block this round.
    /// </summary>
    void ChooseWhereToPlace()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int e = 0; e < 6; e++)
            {
                TempFieldIndexes[i, e] = 0;
            }
        }

        // Melee units try the centre columns 2–3 of row 3, then any cell of row 3, then row 4.
        // Ranged units do the same one row back. For example, three melee units get (3,2), (3,3)
        // and then (3,0), because once the centre is full the scan over 0–5 starts at column 0.
        for (int i = 0; i < Level; i++)
        {
            if (FieldChess[i] != 666)
            {
                if (!Data.Ranged[FieldChess[i]])
                {
                    if (CheckIfThereAreSlots(3, 2, 3))
                    {
                        FieldIndexes[i] = ChooseTempField(3, 2, 3);
                    }
                    else if (CheckIfThereAreSlots(3, 0, 5))
                    {
                        FieldIndexes[i] = ChooseTempField(3, 0, 5);
                    }
                    else
                    {
                        FieldIndexes[i] = ChooseTempField(4, 0, 5);
                    }
                }

                if (Data.Ranged[FieldChess[i]])
                {
                    if (CheckIfThereAreSlots(4, 2, 3))
                    {
                        FieldIndexes[i] = ChooseTempField(4, 2, 3);
                    }
                    else if (CheckIfThereAreSlots(4, 0, 5))
                    {
                        FieldIndexes[i] = ChooseTempField(4, 0, 5);
                    }
                    else
                    {
                        FieldIndexes[i] = ChooseTempField(5, 0, 5);
                    }
                }

            }
        }
    }

    void ChooseWhatToPlace()
    {
        int e;
        for (int i = 0; i < TempRating.Length; i++)
        {
            if (TempChess[i] != 666)
            {
                // Rating is cost × (1 + 0.6 × tier²), truncated: a cost-3 unit scores 4 at tier 1
                // and 10 at tier 2 (3 + 7.2), so higher tiers dominate.
                TempRating[i] = (int)(Data.Cost[TempChess[i]] + Data.Cost[TempChess[i]] * 0.6f * TempChessTiers[i] * TempChessTiers[i]);
            }
            else
            {
                TempRating[i] = 0;
            }

        }
            // Takes the current highest rating Level times; IndexOf returns the first match, so
            // ties go to the lowest slot. Picked entries become rating 0 and 666, so once the real
            // units run out, picks copy 666 and leave that field slot empty.
            for (int i = 0; i < Level; i++)
        {
            var max = TempRating.Max();
            var b = TempRating.ToList().IndexOf(max);
            TempRating[b] = 0;

            FieldChess[i] = TempChess[b];
            TempChess[b] = 666;

            FieldChessTiers[i] = TempChessTiers[b];
        }
        // Packs the leftovers into ExtraChess from slot 0; GoToTemp already set every bench slot
        // to 666, so the slots past e stay empty.
        e = 0;
        for (int i = 0; i < TempChess.Length; i++)
        {
            if (TempChess[i] != 666)
            {
                ExtraChess[e] = TempChess[i];
                ExtraChessTiers[e] = TempChessTiers[i];
                TempChess[i] = 666;
                e++;
            }
        }
    }

    /// <summary>
    /// Field slot i lands at TempChess[i] and bench slot i at TempChess[10 + i], with tiers copied
    /// alongside; both source unit arrays are cleared to 666.
    /// </summary>
    void GoToTemp()
    {
        for (int i = 0; i < FieldChess.Length; i++)
        {
            TempChess[i] = FieldChess[i];
            TempChessTiers[i] = FieldChessTiers[i];
            FieldChess[i] = 666;
        }
        for (int i = 0; i < ExtraChess.Length; i++)
        {
            TempChess[i + FieldChess.Length] = ExtraChess[i];
            TempChessTiers[i + FieldChessTiers.Length] = ExtraChessTiers[i];
            ExtraChess[i] = 666;
        }
    }

    /// <summary>
    /// Each index is checked once in order, and an upgraded unit stays at the index just checked,
    /// so it cannot merge again in the same pass. For example, nine tier-1 copies in slots 0–8
    /// become tier-2 units at 0, 3 and 6, and those three merge only on a later round.
    /// </summary>
    void MergeChess()
    {
        for (int i = 0; i < TempChess.Length; i++)
        {
            CheckIfThree(i);
        }
    }

    /// <summary>
    /// Matches by Data.Name and tier, so any unit indexes that share a name count as the same unit.
    /// The scan starts at _index itself, so the first match is always that slot and it becomes the
    /// upgraded one. With fewer than three matches nothing changes.
    /// </summary>
    void CheckIfThree(int _index)
    {
        int count = 0;
        int[] Indexes = new int[3];

        if (TempChess[_index] != 666)
        {

            for (int i = _index; i < TempChess.Length; i++)
            {

                if (TempChess[i] != 666 && Data.Name[TempChess[_index]] == Data.Name[TempChess[i]] && TempChessTiers[_index] == TempChessTiers[i])
                {
                    Indexes[count] = i;
                    count++;
                    if (count == 3)
                    {
                        TempChessTiers[Indexes[0]]++;
                        TempChessTiers[Indexes[1]] = 1;
                        TempChessTiers[Indexes[2]] = 1;
                        TempChess[Indexes[1]] = 666;
                        TempChess[Indexes[2]] = 666;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spending budget by round, with level-ups bought first on rounds 6, 8, 10 and 11. From round
    /// 14 a level-up is bought after shopping, but only while at least 55 gold remains.
    /// </summary>
    void ChooseWhatToDo(int _Round)
    {
        if (_Round == 1)
        {
            TimeToBuy(1);
        }

        if (_Round == 2)
        {
            TimeToBuy(2);
        }

        if (_Round == 3)
        {
            TimeToBuy(2);
        }

        if (_Round == 4)
        {
            TimeToBuy(2);
        }

        if (_Round == 5)
        {
            TimeToBuy(4);
        }

        if (_Round == 6)
        {
            TimeToLevelUp();
            TimeToBuy(5);
        }

        if (_Round == 7)
        {
            TimeToBuy(6);
        }

        if (_Round == 8)
        {
            TimeToLevelUp();
            TimeToBuy(8);
        }

        if (_Round == 9)
        {
            TimeToBuy(8);
        }

        if (_Round == 10)
        {
            TimeToLevelUp();
            TimeToBuy(8);
        }

        if (_Round == 11)
        {
            TimeToLevelUp();
            TimeToBuy(8);
        }

        if (_Round == 12)
        {
            TimeToBuy(10);
        }

        if (_Round == 13)
        {
            TimeToBuy(10);
        }

        if (_Round >= 14)
        {
            TimeToBuy(10);
            if (Gold >= 55)
            {
                TimeToLevelUp();
            }
        }
    }

    /// <summary>
    /// Spends 5 gold for 4 exp and does not check Gold itself, so the callers decide when to call
    /// it.
    /// </summary>
    public void TimeToLevelUp()
    {
        Gold -= 5;
        AddExp(4);
    }

    /// <summary>
    /// Each offer passes up to six preference checks in order: favourite class, favourite race,
    /// secondary class, secondary race, FavoriteDemon by name and FavoriteRandom by name. Every
    /// passing check buys one more copy, so a cost-1 offer matching both the favourite class and
    /// race is bought twice with a Budget of 2. Each buy must fit both Gold and the remaining
    /// Budget. A full bench means nothing is bought and no gold is spent.
    /// </summary>
    public void TimeToBuy(int Budget)
    {
        for (int i = 0; i < ChessPack.Length; i++) {

            if (Data.Class1[ChessPack[i]] == FavoriteClass && Gold >= Data.Cost[ChessPack[i]] && Budget >= Data.Cost[ChessPack[i]])
            {
                for (int e = 0; e < ExtraChess.Length; e++)
                {
                    if (ExtraChess[e] == 666)
                    {
                        Gold -= Data.Cost[ChessPack[i]];
                        Budget -= Data.Cost[ChessPack[i]];
                        ExtraChess[e] = ChessPack[i];
                        ExtraChessTiers[e] = 1;
                        Gameplay.ChessPool[ChessPack[i]]-=1;
                        break;
                    }
                }
            }
            if (Data.Race1[ChessPack[i]] == FavoriteRace && Gold >= Data.Cost[ChessPack[i]] && Budget >= Data.Cost[ChessPack[i]])
            {
                for (int e = 0; e < ExtraChess.Length; e++)
                {
                    if (ExtraChess[e] == 666)
                    {
                        Gold -= Data.Cost[ChessPack[i]];
                        Budget -= Data.Cost[ChessPack[i]];
                        ExtraChess[e] = ChessPack[i];
                        ExtraChessTiers[e] = 1;
                        Gameplay.ChessPool[ChessPack[i]]-=1;
                        break;
                    }
                }
            }
            if (Data.Class1[ChessPack[i]] == SecondaryClass && Gold >= Data.Cost[ChessPack[i]] && Budget >= Data.Cost[ChessPack[i]])
            {
                for (int e = 0; e < ExtraChess.Length; e++)
                {
                    if (ExtraChess[e] == 666)
                    {
                        Gold -= Data.Cost[ChessPack[i]];
                        Budget -= Data.Cost[ChessPack[i]];
                        ExtraChess[e] = ChessPack[i];
                        ExtraChessTiers[e] = 1;
                        Gameplay.ChessPool[ChessPack[i]]-=1;
                        break;
                    }
                }
            }
            if (Data.Race1[ChessPack[i]] == SecondaryRace && Gold >= Data.Cost[ChessPack[i]] && Budget >= Data.Cost[ChessPack[i]])
            {
                for (int e = 0; e < ExtraChess.Length; e++)
                {
                    if (ExtraChess[e] == 666)
                    {
                        Gold -= Data.Cost[ChessPack[i]];
                        Budget -= Data.Cost[ChessPack[i]];
                        ExtraChess[e] = ChessPack[i];
                        ExtraChessTiers[e] = 1;
                        Gameplay.ChessPool[ChessPack[i]]-=1;
                        break;
                    }
                }
            }
            if (Data.Name[ChessPack[i]] == FavoriteDemon && Gold >= Data.Cost[ChessPack[i]] && Budget >= Data.Cost[ChessPack[i]])
            {
                for (int e = 0; e < ExtraChess.Length; e++)
                {
                    if (ExtraChess[e] == 666)
                    {
                        Gold -= Data.Cost[ChessPack[i]];
                        Budget -= Data.Cost[ChessPack[i]];
                        ExtraChess[e] = ChessPack[i];
                        Gameplay.ChessPool[ChessPack[i]]-=1;
                        ExtraChessTiers[e] = 1;
                        break;
                    }
                }
            }
            // Adopts the current offer's name when FavoriteRandom is blank, so the first offer
            // examined fixes it for the rest of the game.
            if (FavoriteRandom == "")
            {
                FavoriteRandom = Data.Name[ChessPack[i]];
            }
            if (Data.Name[ChessPack[i]] == FavoriteRandom && Gold >= Data.Cost[ChessPack[i]] && Budget >= Data.Cost[ChessPack[i]])
            {
                for (int e = 0; e < ExtraChess.Length; e++)
                {
                    if (ExtraChess[e] == 666)
                    {
                        Gold -= Data.Cost[ChessPack[i]];
                        Budget -= Data.Cost[ChessPack[i]];
                        ExtraChess[e] = ChessPack[i];
                        Gameplay.ChessPool[ChessPack[i]]-=1;
                        ExtraChessTiers[e] = 1;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rolls seven offers independently, so duplicates are possible, and each roll may retry inside
    /// ChessIndexPlease.
    /// </summary>
    public void FormPack()
    {
        ChessPack[0] = ChessIndexPlease();
        ChessPack[1] = ChessIndexPlease();
        ChessPack[2] = ChessIndexPlease();
        ChessPack[3] = ChessIndexPlease();
        ChessPack[4] = ChessIndexPlease();
        ChessPack[5] = ChessIndexPlease();
        ChessPack[6] = ChessIndexPlease();
    }

    /// <summary>
    /// Sets Level to i where ExpLevels[i] &lt;= Exp &lt; ExpLevels[i+1]. Levels must be ascending.
    /// Exp at or past the last entry keeps the Level it had.
    /// </summary>
    public void AddExp(int _exp)
    {
        Exp += _exp;
        for (int i = 0; i < ExpLevels.Length - 1; i++)
        {
            if (Exp >= ExpLevels[i] && Exp < ExpLevels[i + 1])
            {
                Level = i;
                break;
            }
        }
    }

    /// <summary>
    /// Rolls 1–100 against the running tier totals for Level-1, so Level must be at least 1. Tier n
    /// indexes start at (n-1) × 20, so each tier may hold up to 20 units.
    /// </summary>
    public int ChessIndexPlease()
    {
        // The int form of Random.Range excludes its maximum, so Roll is 1 to 100. For example,
        // with totals 50,80,95,100 a roll of 83 lands in tier 3 and gives 40 plus a random offset
        // below ChessOfTiersNums[2].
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

        // A rejected index rerolls everything, including the tier, not just the unit within the
        // same tier.
        if (!CheckPool(Index))
        {
            Index = ChessIndexPlease();
        }

        return Index;
    }

    /// <summary>
    /// Accepts an index with probability equal to the share of its pool left in Gameplay: 3 of 9
    /// remaining passes about one time in three, and an empty pool never passes.
    /// </summary>
    bool CheckPool(int _Index)
    {
        bool Passes = true;
        float Dice = Random.Range(0f, 1f);
        float Value = (float)Gameplay.ChessPool[_Index] / Gameplay.ChessPoolMax[_Index];
        
        if (Dice < Value)
        {
            Passes = true;
        }
        else Passes = false;

        return Passes;
    }
}
