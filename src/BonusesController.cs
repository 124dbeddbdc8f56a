using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the distinct units of every race and class on each side and sets the bonus flags that
/// ChessLogic.UpdateBonuses turns into stats. Dragon, Dwarf, Elemental and Satyr are disabled.
/// </summary>
public class BonusesController : MonoBehaviour
{
    public void CheckStuff()
    {
        // The FieldData must sit on the same object as this component.
        FieldData Field = GetComponent<FieldData>();
        // The player's half is rows 0-2 where Friends is set and the opponent's half is rows 3-5
        // where Enemies is set, so pieces on the bench row 6 never count toward a bonus.
        List<ChessLogic> Player = Side(Field, 0, Field.Friends);
        List<ChessLogic> Opponent = Side(Field, 3, Field.Enemies);

        // Both sides are cleared before any flag is set.
        foreach (ChessLogic Logic in Player)
        {
            Logic.NullifyBonuses();
        }
        foreach (ChessLogic Logic in Opponent)
        {
            Logic.NullifyBonuses();
        }

        // SetFlags writes one group of fields on the Own side and a different group on the Foes
        // side, with no field in both. The second call therefore never overwrites what the first
        // wrote, and swapping the two calls gives the same flags.
        SetFlags(Player, Opponent);
        SetFlags(Opponent, Player);

        // UpdateBonuses runs only after both SetFlags calls, so each piece sees the flags from its
        // own side's counts and from the other side's counts.
        foreach (ChessLogic Logic in Player)
        {
            Logic.UpdateBonuses();
        }
        foreach (ChessLogic Logic in Opponent)
        {
            Logic.UpdateBonuses();
        }
    }

    List<ChessLogic> Side(FieldData Field, int FirstRow, bool[,] Owners)
    {
        List<ChessLogic> Pieces = new List<ChessLogic>();
        // Three rows from FirstRow, so FirstRow 3 scans rows 3, 4 and 5.
        for (int i = FirstRow; i < FirstRow + 3; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                if (Owners[i, j] && Field.Chess[i, j] != null)
                {
                    Pieces.Add(Field.Chess[i, j].GetComponent<ChessLogic>());
                }
            }
        }
        return Pieces;
    }

    /// <summary>
    /// Different units only: two copies of one unit count once.
    /// </summary>
    int Count(List<ChessLogic> Pieces, string Race, string Class)
    {
        // ChessIDs already counted. For example, a tier-1 and a tier-2 Beast both with ChessID 5,
        // plus a Beast with ChessID 9, count 2.
        List<int> Units = new List<int>();
        foreach (ChessLogic Logic in Pieces)
        {
            if ((Logic.Race == Race || Logic.Class == Class) && !Units.Contains(Logic.ChessID))
            {
                Units.Add(Logic.ChessID);
            }
        }
        return Units.Count;
    }

    /// <summary>
    /// Flags from the Own side's counts: some go to that race's or class's pieces, some to every
    /// piece of the side, some to every piece of the other side.
    /// </summary>
    void SetFlags(List<ChessLogic> Own, List<ChessLogic> Foes)
    {
        // Race counts pass null as the class and class counts pass null as the race, so each call
        // matches on one attribute only.
        int Beast = Count(Own, "Beast", null);
        int Demon = Count(Own, "Demon", null);
        int Elf = Count(Own, "Elf", null);
        int Human = Count(Own, "Human", null);
        int Naga = Count(Own, "Naga", null);
        int Ogre = Count(Own, "Ogre", null);
        int Orc = Count(Own, "Orc", null);
        int Troll = Count(Own, "Troll", null);
        int Undead = Count(Own, "Undead", null);
        int Goblin = Count(Own, "Goblin", null);

        int Assasin = Count(Own, null, "Assasin");
        int DemonHunter = Count(Own, null, "Demon Hunter");
        int Druid = Count(Own, null, "Druid");
        int Hunter = Count(Own, null, "Hunter");
        int Knight = Count(Own, null, "Knight");
        int Mage = Count(Own, null, "Mage");
        int Mech = Count(Own, null, "Mech");
        int Shaman = Count(Own, null, "Shaman");
        int Warlock = Count(Own, null, "Warlock");
        int Warrior = Count(Own, null, "Warrior");

        // Beast, Naga, TrollBonus2 and both Warlock flags go to every piece of the side, whatever
        // its race or class. For example, 4 distinct beasts set BeastBonus1 and BeastBonus2 but
        // not BeastBonus3.
        foreach (ChessLogic Logic in Own)
        {
            Logic.BeastBonus1 = Beast >= 2;
            Logic.BeastBonus2 = Beast >= 4;
            Logic.BeastBonus3 = Beast >= 6;
            Logic.NagaBonus1 = Naga >= 2;
            Logic.NagaBonus2 = Naga >= 4;
            Logic.TrollBonus2 = Troll >= 4;
            Logic.WarlockBonus1 = Warlock >= 3;
            Logic.WarlockBonus2 = Warlock >= 6;

            bool IsDemon = Logic.Race == "Demon";
            // A demon always counts itself, so DemonBonus1 holds for every demon, while
            // DemonBonus2 needs a second distinct demon unit.
            Logic.DemonBonus1 = IsDemon && Demon >= 1;
            Logic.DemonBonus2 = IsDemon && Demon >= 2;
            Logic.DemonHunterBonus1 = IsDemon && DemonHunter >= 2;

            bool IsElf = Logic.Race == "Elf";
            Logic.ElfBonus1 = IsElf && Elf >= 3;
            Logic.ElfBonus2 = IsElf && Elf >= 6;
            Logic.ElfBonus3 = IsElf && Elf >= 9;
            Logic.OgreBonus1 = Logic.Race == "Ogre" && Ogre >= 1;
            Logic.OrcBonus1 = Logic.Race == "Orc" && Orc >= 2;
            Logic.OrcBonus2 = Logic.Race == "Orc" && Orc >= 4;
            Logic.TrollBonus1 = Logic.Race == "Troll" && Troll >= 2;
            Logic.GoblinBonus1 = Logic.Race == "Goblin" && Goblin >= 3;
            Logic.GoblinBonus2 = Logic.Race == "Goblin" && Goblin >= 6;

            bool IsAssasin = Logic.Class == "Assasin";
            Logic.AssasinBonus1 = IsAssasin && Assasin >= 3;
            Logic.AssasinBonus2 = IsAssasin && Assasin >= 6;
            Logic.AssasinBonus3 = IsAssasin && Assasin >= 9;
            Logic.DruidBonus1 = Logic.Class == "Druid" && Druid >= 2;
            Logic.DruidBonus2 = Logic.Class == "Druid" && Druid >= 4;
            Logic.HunterBonus1 = Logic.Class == "Hunter" && Hunter >= 3;
            Logic.HunterBonus2 = Logic.Class == "Hunter" && Hunter >= 6;
            bool IsKnight = Logic.Class == "Knight";
            Logic.KnightBonus1 = IsKnight && Knight >= 2;
            Logic.KnightBonus2 = IsKnight && Knight >= 4;
            Logic.KnightBonus3 = IsKnight && Knight >= 6;
            Logic.MechBonus1 = Logic.Class == "Mech" && Mech >= 2;
            Logic.MechBonus2 = Logic.Class == "Mech" && Mech >= 4;
            bool IsWarrior = Logic.Class == "Warrior";
            Logic.WarriorBonus1 = IsWarrior && Warrior >= 3;
            Logic.WarriorBonus2 = IsWarrior && Warrior >= 6;
            Logic.WarriorBonus3 = IsWarrior && Warrior >= 9;
        }

        // Human, Undead, Mage and Shaman counts of the Own side set flags on every piece of the
        // other side. DemonHunterBonus2 goes only to the other side's demons, once Own has at
        // least one demon hunter.
        foreach (ChessLogic Logic in Foes)
        {
            Logic.HumanBonus1 = Human >= 3;
            Logic.HumanBonus2 = Human >= 6;
            Logic.UndeadBonus1 = Undead >= 2;
            Logic.UndeadBonus2 = Undead >= 4;
            Logic.MageBonus1 = Mage >= 3;
            Logic.MageBonus2 = Mage >= 6;
            Logic.ShamanBonus1 = Shaman >= 2;
            Logic.DemonHunterBonus2 = Logic.Race == "Demon" && DemonHunter >= 1;
        }
    }
}
