/*
 * Holds per-hero parallel arrays: index i in every array describes hero Name[i]. In Start,
 * FillExtras fills the derived display entries. It walks Name and, from each hero's Race1 and
 * Class1 strings, picks an icon from Races_pics or Classses_pics, writes the race and class
 * description text, and sets SkillText. ChessBase.FormChess uses the same index to read Sprite and
 * Cost, so every array must stay aligned with Name.
 */
using UnityEngine;

public class ChessData : MonoBehaviour
{

    /// <summary>
    /// This array provides the index for all arrays below. ChessBase matches Name exactly and stops
    /// at the first hit, so duplicate names resolve to the first entry.
    /// </summary>
    public string[] Name;
    public string[] Race1;
    public string[] Class1;
    public bool[] Ranged;

    /// <summary>
    /// ChessBase reads Sprite and Cost. Abilities, Ranged, Health and the other stat arrays are not
    /// used in this class.
    /// </summary>
    public Sprite[] Sprite;
    public Sprite[] Abilities;


    public int[] Health;
    public int[] Damage;
    public int[] Cost;

    public float[] AttackSpeed;

    public int[] Armor;
    public int[] MagicResist;

    public int[] ManaGain;
    public string[] RaceText;
    public string[] ClassText;
    /// <summary>
    /// RaceText, ClassText, ConcreteRace and ConcreteClass are written only when a race or class
    /// matches, so they must reach at least the last matching hero's index. SkillText is written
    /// for every hero and must be as long as Name.
    /// </summary>
    public Sprite[] ConcreteRace;
    public Sprite[] ConcreteClass;
    /// <summary>
    /// Source icons are read from fixed slots, races 0 to 14 and classes 0 to 10, so each array
    /// needs entries up to the highest slot used by any race or class present.
    /// </summary>
    public Sprite[] Races_pics;
    public Sprite[] Classses_pics;
    public string[] SkillText;
    // Use this for initialization
    void Start () {

        // This runs in Start, so anything reading the text or icons before this object's Start
        // sees the Inspector values instead.
        FillExtras();
            }

    void FillExtras()
    {
        // Each hero is tested against every race and class string. The strings are distinct, so at
        // most one race branch and one class branch apply, and a hero matching none keeps its
        // Inspector entries.
        for(int i = 0; i < Name.Length; i++)
        {
            #region races
            // Comparisons are exact and case-sensitive, so a race spelled differently in the
            // Inspector gets no icon or text.
            if(Race1[i] == "Beast")
            {
                ConcreteRace[i] = Races_pics[0];
                    // Icon slot order does not follow check order; for example, Dwarf uses slot 3
                    // and Satyr slot 13. Each branch's index must point at the picture stored at
                    // that position.
                    RaceText[i] = "ALL heroes deal additional damage<br><br>(2) 15% total bonus damage <br>(4) 35% total bonus damage<br>(6) 60% total bonus damage";
            }
            if (Race1[i] == "Demon")
            {
                ConcreteRace[i] = Races_pics[1];
                   
                RaceText[i] = "Demon gets 50% bonus damage.<br><br>Works ONLY if one demon on the field.";
            }
            if (Race1[i] == "Dragon")
            {
                ConcreteRace[i] = Races_pics[2];
                 
                RaceText[i] = "*** DISABLED IN THIS PATCH ***<br><br> But! We added extra 10 damage. Go kill them all, Viper!";
            }
            if (Race1[i] == "Elemental")
            {
                ConcreteRace[i] = Races_pics[4];
                 
                RaceText[i] = "*** DISABLED IN THIS PATCH ***<br><br> We added 3 armor just to make elementals a bit happier.";
            }
            if (Race1[i] == "Elf")
            {
                ConcreteRace[i] = Races_pics[5];
                
                RaceText[i] = "Elfs have chance to evade attacks<br><br>(3) 20% total evade chance<br>(6) 40% total evade chance<br>(9) 58% total evade chance";
            }
            if (Race1[i] == "Human")
            {
                ConcreteRace[i] = Races_pics[7];
                
                RaceText[i] = "All Enemies looses their damage<br><br>(3) 10% total damage loss<br>(6) 30% total damage loss";
            }
            if (Race1[i] == "Naga")
            {
                ConcreteRace[i] = Races_pics[8];
                 
                RaceText[i] = "*** DISABLED IN THIS PATCH ***<br> But Nagas does not care.<br><br>(2)All frienly units regens 4 hp/s<br>(4) All frienly units regens 16 hp/s";
            }
            if (Race1[i] == "Satyr")
            {
                ConcreteRace[i] = Races_pics[13];
                
                RaceText[i] = "*** DISABLED IN THIS PATCH ***<br><br>Poor Riki...";
            }
            if (Race1[i] == "Ogre")
            {
                ConcreteRace[i] = Races_pics[9];
                
                RaceText[i] = "Bonus 10% max HP";
            }
            if (Race1[i] == "Dwarf")
            {
                ConcreteRace[i] = Races_pics[3];
                
                RaceText[i] = "Bonus 300 range of attack<br>*** DISABLED IN THIS PATCH ***";
            }
            if (Race1[i] == "Orc")
            {
                ConcreteRace[i] = Races_pics[10];
                 
                RaceText[i] = "Orcs have extra max HP<br><br>(2) 200 total bonus max HP<br>(4) 500 total bonus max HP";
            }
            if (Race1[i] == "Troll")
            {
                ConcreteRace[i] = Races_pics[11];
                
                RaceText[i] = "Provides extra attack speed<br><br>(2) 30% bonus attack speed for Trolls<br>(4) 30% bonus attack speed for ALL your units";
            }
            if (Race1[i] == "Undead")
            {
                ConcreteRace[i] = Races_pics[12];
                
                RaceText[i] = "Lowers armor to ALL enemies<br><br>(2) 5 total armor reduction<br>(4) 13 total armor reduction";
            }
            if (Race1[i] == "Goblin")
            {
                ConcreteRace[i] = Races_pics[6];
                 
                RaceText[i] = "Provides bonus armor and HP regen to your goblins<br><br>(3) +3 armor +7 HP regen<br>(6) +15 armor +20 HP regen";
            }
            if (Race1[i] == "Neutral")
            {
                ConcreteRace[i] = Races_pics[14];
                
                RaceText[i] = "Neutrals have no bonuses";
            }
            #endregion

            #region class 
            // Class icons use slots 0 to 10 in the same order as these checks. The comparison
            // string must match the Inspector text exactly, including its spelling.
            if (Class1[i] == "Assasin")
            {
                ConcreteClass[i] = Classses_pics[0];
                
                ClassText[i] = "Gives Assasins Heroes critical strike ability<br><br>(3) 15% chance to 3x crit<br>(6) 20% chance to 4x crit<br>(9) 25% chance to 5x crit";
            }
            if (Class1[i] == "Demon Hunter")
            {
                ConcreteClass[i] = Classses_pics[1];
                
                ClassText[i] = "(1) Enemy Demons loose their power<br>(2) Your Demons keeps their power";
            }
            if (Class1[i] == "Druid")
            {
                ConcreteClass[i] = Classses_pics[2];
                
                ClassText[i] = "Note. You need different druids to make it work.<br><br>(2) Two similar Tier I heroes upgrades to Tier II<br>(4) Two similar Tier II heroes upgrades Tier III";
            }
            if (Class1[i] == "Hunter")
            {
                ConcreteClass[i] = Classses_pics[3];
                
                ClassText[i] = "Gives your Hunters bonus damage<br><br>(3) 25 bonus damage<br>(6) 60 total bonus damage";
            }
            if (Class1[i] == "Knight")
            {
                ConcreteClass[i] = Classses_pics[4];
                
                ClassText[i] = "Chance to block half of incoming damage<br><br>(2) 30% chance on being hit<br>(4) 51% total chance on being hit<br>(6) 66% total chance on being hit";
            }
            if (Class1[i] == "Mage")
            {
                ConcreteClass[i] = Classses_pics[5];
                
                ClassText[i] = "Damages all enemies in percentage of their Max Hp<br><br>(3) 1.5% Hp loss<br>(6) 3% Hp loss";
            }
            if (Class1[i] == "Mech")
            {
                ConcreteClass[i] = Classses_pics[6];
                
                ClassText[i] = "Gives passive HP regeneration to your Mechs<br><br>(2) 10 hp/s total bonus<br>(4) 30 hp/s total bonus";
            }
            if (Class1[i] == "Shaman")
            {
                ConcreteClass[i] = Classses_pics[7];
                
                ClassText[i] = "(2) Paralyzes ranged enemies for 1 second in the beginning of each round.";
            }
            if (Class1[i] == "Warlock")
            {
                ConcreteClass[i] = Classses_pics[8];
                
                ClassText[i] = "Gives lifesteal for ALL your units<br><br>(3) 10% total lifesteal<br>(6) 25% total lifesteal";
            }
            if (Class1[i] == "Warrior")
            {
                ConcreteClass[i] = Classses_pics[9];
                
                ClassText[i] = "Gives extra armor to your Warriors<br><br>(3) 5 total bonus armor<br>(6) 11 total bonus armor<br>(9) 20 total bonus armor";
            }
            if (Class1[i] == "Neutral")
            {
                ConcreteClass[i] = Classses_pics[10];
                
                ClassText[i] = "Neutrals have no bonuses";
            }
            #endregion

            #region Skills
            // The placeholder is written first for every hero, so the branches below only need to
            // override it.
            SkillText[i] = "*** Skills will be added in the one of next BIG updates ***";

            // These named overrides replace the placeholder only for these two heroes, matched on
            // Name rather than race or class.
            if (Name[i] == "Shadow Fiend")
            {
                SkillText[i] = "After 5s delay, deals damage to ALL enemies<br><br>100 / 200 / 300 magic damage";
            }

            if (Name[i] == "Razor")
            {
                SkillText[i] = "After 6s delay, deals damage to enemies in range 3.5 grids<br><br>100 / 200 / 300 total magic damage";
            }

            #region RacesSkills
            // This check runs last, so a hero with the Neutral class gets this text even if a
            // named skill was set above.
            if (Class1[i] == "Neutral")
            {
                SkillText[i] = "Neutrals have no special skills";
            }
            #endregion


            #endregion
        }
    }
}
