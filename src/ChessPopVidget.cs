/*
 * Fills a unit info panel from a ChessLogic and the lookup tables in ChessData. FormVidget is the
 * entry point: it uses the unit's ChessID to index the Data arrays, writes the unit's stats into
 * the text fields, and stores the unit in Logic. CheckEffects then turns the unit's bonus flags
 * into per-race and per-class counters. FormEffects places an icon for each nonzero counter into
 * ArrayOfEffectPics in a fixed order and blanks the remaining slots. The counters are shared state
 * between the two helpers and are rebuilt on every FormVidget call.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class ChessPopVidget : MonoBehaviour
{
    public TextMeshProUGUI T_Hp;
    public TextMeshProUGUI T_Damage;
    public TextMeshProUGUI T_AttackTime;
    public TextMeshProUGUI T_Armor;
    public TextMeshProUGUI T_PhysResist;
    public TextMeshProUGUI T_Name;
    public TextMeshProUGUI T_Class;
    public TextMeshProUGUI T_Race;
    public TextMeshProUGUI T_ClassText;
    public TextMeshProUGUI T_RaceText;
    public TextMeshProUGUI T_Regen;
    public TextMeshProUGUI T_Ability;
    public TextMeshProUGUI T_AbilityText;
    
    /// <summary>
    /// These race counters are only tested for being above zero in FormEffects, so a count of 1 or
    /// 3 shows the same single icon.
    /// </summary>
    private int Beast;
    private int Demon;
    private int Dragon;
    private int Dwarf;
    private int Elemental;
    private int Elf;
    private int Goblin;
    private int Human;
    private int Naga;
    private int Ogre;
    private int Orc;
    private int Troll;
    private int Undead;
    private int Satyr;
    
    /// <summary>
    /// These class counters work the same way as the race counters: only nonzero versus zero
    /// matters for display.
    /// </summary>
    private int Assasin;
    private int DemonHunter;
    private int Druid;
    private int Hunter;
    private int Knight;
    private int Mage;
    private int Mech;
    private int Shaman;
    private int Warlock;
    private int Warrior;
    
    /// <summary>
    /// Slots are filled from index 0 onward, so the array needs at least as many slots as there are
    /// active effects, which can be up to 24 (14 races plus 10 classes).
    /// </summary>
    public Image[] ArrayOfEffectPics;
    public Image Portrait;
    public Image ClassPic;
    public Image RacePic;
    public Image AbilityPic;
    public Image TierPic;
    public Sprite EmptySprite;
    /// <summary>
    /// TierSprites is indexed by Tier minus 1, so Tier 1 uses element 0.
    /// </summary>
    public Sprite[] TierSprites;

    /// <summary>
    /// Logic is set by FormVidget and read by CheckEffects; CheckEffects has no other source for
    /// the unit.
    /// </summary>
    private ChessLogic Logic;
    public ChessData Data;

    void Start()
    {
        
    }

    public void FormVidget(ChessLogic TargetLogic)
    {
        // Colors is indexed by Cost minus 1, so a cost must be between 1 and 5; a cost of 3, for
        // example, picks Colors[2], which is (0.1, 0.16, 1).
        Color[] Colors = new Color[5] { new Color(0.66f, 0.66f, 0.66f, 1), new Color(0.18f, 0.45f, 0.55f, 1), new Color(0.1f, 0.16f, 1, 1), new Color(1, 0, 0.7f, 1), new Color(1, 0.43f, 0, 1) };

        T_Name.color = Colors[Data.Cost[TargetLogic.ChessID] - 1];
        Portrait.sprite = Data.Sprite[TargetLogic.ChessID];
        AbilityPic.sprite = Data.Abilities[TargetLogic.ChessID];
        T_AbilityText.text = Data.SkillText[TargetLogic.ChessID];
        T_Name.text = Data.Name[TargetLogic.ChessID];
        T_Regen.text = TargetLogic.HpRegen.ToString();
        // A Tier of 0 or lower, or one above TierSprites.Length, would be out of range here.
        TierPic.sprite = TierSprites[TargetLogic.Tier - 1];

        // Logic must be stored before CheckEffects runs below, because that method reads the bonus
        // flags only from this field.
        Logic = TargetLogic;

        T_Hp.text = TargetLogic.Hp.ToString();
        T_Damage.text = TargetLogic.Damage.ToString();
        T_AttackTime.text = TargetLogic.AttackTime.ToString();
        T_Armor.text = TargetLogic.Armor.ToString();
        // PhysResist is shown with a percent sign appended, so a value of 25 displays as "25%".
        T_PhysResist.text = TargetLogic.PhysResist.ToString() + "%";
        T_Class.text = Data.Class1[TargetLogic.ChessID];
        T_Race.text = Data.Race1[TargetLogic.ChessID];
        T_ClassText.text = Data.ClassText[TargetLogic.ChessID];
        T_RaceText.text = Data.RaceText[TargetLogic.ChessID];

        RacePic.sprite = Data.ConcreteRace[TargetLogic.ChessID];
        ClassPic.sprite = Data.ConcreteClass[TargetLogic.ChessID];

        // CheckEffects must run before FormEffects, because FormEffects only reads the counters
        // that CheckEffects has just rebuilt.
        CheckEffects();
        FormEffects();
    }


    private void CheckEffects()
    {
        // Every counter is reset first, so effects from the unit shown previously do not carry
        // over into this panel.
        Beast = 0;
        Demon = 0;
        Dragon = 0;
        Dwarf = 0;
        Elemental = 0;
        Elf = 0;
        Goblin = 0;
        Human = 0;
        Naga = 0;
        Ogre = 0;
        Orc = 0;
        Troll = 0;
        Undead = 0;
        Satyr = 0;

        Assasin = 0;
        DemonHunter = 0;
        Druid = 0;
        Hunter = 0;
        Knight = 0;
        Mage = 0;
        Mech = 0;
        Shaman= 0;
        Warlock = 0;
        Warrior = 0;

        //Beast
        if (Logic.BeastBonus1)
        {
            // Beast flags add to the counter without any Race or Class check.
            Beast++;
        }
        if (Logic.BeastBonus2)
        {
            Beast++;
        }
        if (Logic.BeastBonus3)
        {
            Beast++;
        }
        
        //Warrior
        if (Logic.WarriorBonus1 && Logic.Class == "Warrior")
        {
            // Each Warrior flag counts only when Class is exactly "Warrior", and the string
            // comparison is case-sensitive, so the counter ranges from 0 to 3.
            Warrior++;
        }
        if (Logic.WarriorBonus2 && Logic.Class == "Warrior")
        {
            Warrior++;
        }
        if (Logic.WarriorBonus3 && Logic.Class == "Warrior")
        {
            Warrior++;
        }
        
        //Troll
        if (Logic.TrollBonus1 && Logic.Race == "Troll")
        {
            // Only the first Troll flag requires Race "Troll"; TrollBonus2 counts on its own, so
            // it alone is enough to show the Troll icon.
            Troll++;
        }
        if (Logic.TrollBonus2)
        {
            Troll++;
        }
        
        //Orc
        if (Logic.OrcBonus1 && Logic.Race == "Orc")
        {
            Orc++;
        }
        if (Logic.OrcBonus2 && Logic.Race == "Orc")
        {
            Orc++;
        }
        
        //Goblin
        if (Logic.GoblinBonus1 && Logic.Race == "Goblin")
        {
            Goblin++;
        }
        if (Logic.GoblinBonus2 && Logic.Race == "Goblin")
        {
            Goblin++;
        }
        
        //Hunter
        if (Logic.HunterBonus1 && Logic.Class == "Hunter")
        {
            Hunter++;
        }
        if (Logic.HunterBonus2 && Logic.Class == "Hunter")
        {
            Hunter++;
        }
        
        //DemonHunter
        if (Logic.DemonHunterBonus1 && Logic.Race == "Demon")
        {
            // The DemonHunter counter is gated on Race being "Demon", not on Class.
            DemonHunter++;
        }
        if (Logic.DemonHunterBonus2 && Logic.Race == "Demon")
        {
            DemonHunter++;
        }
        
        //Druid
        if (Logic.DruidBonus1 && Logic.Class == "Druid")
        {
            Druid++;
        }
        if (Logic.DruidBonus2 && Logic.Class == "Druid")
        {
            Druid++;
        }
        
        //Elemental
        if (Logic.ElementalBonus1 && Logic.Race == "Elemental")
        {
            Elemental++;
        }
        if (Logic.ElementalBonus2 && Logic.Race == "Elemental")
        {
            Elemental++;
        }
        
        //Elf
        if (Logic.ElfBonus1 && Logic.Race == "Elf")
        {
            Elf++;
        }
        if (Logic.ElfBonus2 && Logic.Race == "Elf")
        {
            Elf++;
        }
        if (Logic.ElfBonus3 && Logic.Race == "Elf")
        {
            Elf++;
        }
        
        //Demon
        if (Logic.DemonBonus1 && Logic.Race == "Demon")
        {
            Demon++;
        }
        
        //Dragon
        if (Logic.DragonBonus1 && Logic.Race == "Dragon")
        {
            Dragon++;
        }
        
        //Dwarf
        if (Logic.DwarfBonus1 && Logic.Race == "Dwarf")
        {
            Dwarf++;
        }
        
        //Shaman
        if (Logic.ShamanBonus1 && Logic.Ranged)
        {
            // Shaman is gated on the unit being Ranged rather than on its Class.
            Shaman++;
        }
        
        //Ogre
        if (Logic.OgreBonus1 && Logic.Race == "Ogre")
        {
            Ogre++;
        }
        
        //Demon Bonus 2
        if (Logic.DemonBonus2)
        {
            // This block overwrites the Demon count set earlier, so it must stay after that block.
            // For example, with DemonBonus1 on a Demon the count is 1, but if DemonBonus2 is also
            // set and DemonHunterBonus1 is false, the count becomes 0 and no Demon icon is shown.
            Demon = 0;
            if (Logic.DemonHunterBonus1 && !Logic.DemonHunterBonus2)
            {
                Demon++;
            }
        }
        
        //Warlock
        if (Logic.WarlockBonus1)
        {
            // Warlock, Undead, Naga, Mage, Human and Satyr count from their flags alone, without
            // any Race or Class check.
            Warlock++;
        }
        if (Logic.WarlockBonus2)
        {
            Warlock++;
        }
        
        //Undead
        if (Logic.UndeadBonus1)
        {
            Undead++;
        }
        if (Logic.UndeadBonus2)
        {
            Undead++;
        }
        
        //Naga
        if (Logic.NagaBonus1)
        {
            Naga++;
        }
        if (Logic.NagaBonus2)
        {
            Naga++;
        }
        
        //Mech
        if (Logic.MechBonus1 && Logic.Class == "Mech")
        {
            Mech++;
        }
        if (Logic.MechBonus2 && Logic.Class == "Mech")
        {
            Mech++;
        }
        
        //Mage
        if (Logic.MageBonus1)
        {
            Mage++;
        }
        if (Logic.MageBonus2)
        {
            Mage++;
        }
        
        //Goblin
        if (Logic.GoblinBonus1 && Logic.Class == "Goblin")
        {
            // Goblin is checked a second time, here against Class, and adds to the Race-based
            // count from earlier.
            Goblin++;
        }
        if (Logic.GoblinBonus2 && Logic.Class == "Goblin")
        {
            Goblin++;
        }
        
        //Human
        if (Logic.HumanBonus1)
        {
            Human++;
        }
        if (Logic.HumanBonus2)
        {
            Human++;
        }
        
        //Satyr
        if (Logic.SatyrBonus1)
        {
            Satyr++;
        }
        
        //Assasin
        if (Logic.AssasinBonus1 && Logic.Class == "Assasin")
        {
            // The Class must match the exact spelling "Assasin" to count.
            Assasin++;
        }
        if (Logic.AssasinBonus2 && Logic.Class == "Assasin")
        {
            Assasin++;
        }
        if (Logic.AssasinBonus3 && Logic.Class == "Assasin")
        {
            Assasin++;
        }
        
        //Knight
        if (Logic.KnightBonus1 && Logic.Class == "Knight")
        {
            Knight++;
        }
        if (Logic.KnightBonus2 && Logic.Class == "Knight")
        {
            Knight++;
        }
        if (Logic.KnightBonus3 && Logic.Class == "Knight")
        {
            Knight++;
        }
    }

    private void FormEffects()
    {
        // Iterator is both the number of icons placed so far and the index of the next free slot.
        int Iterator = 0;
        // Beast
        if (Beast > 0)
        {
            // Races_pics must hold the race icons in the same order as these blocks: index 0 is
            // Beast and index 13 is Satyr. For example, with only Demon = 1 and Knight = 2, slot 0
            // gets Races_pics[1], slot 1 gets Classses_pics[4], and the remaining slots get
            // EmptySprite.
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[0];
            Iterator++;
        }
        // Demon
        if (Demon > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[1];
            Iterator++;
        }
        // Dragon
        if (Dragon > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[2];
            Iterator++;
        }
        // Dwarf
        if (Dwarf > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[3];
            Iterator++;
        }
        // Elemental
        if (Elemental > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[4];
            Iterator++;
        }
        // Elf
        if (Elf > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[5];
            Iterator++;
        }
        // Goblin
        if (Goblin > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[6];
            Iterator++;
        }
        // Human
        if (Human > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[7];
            Iterator++;
        }
        // Naga
        if (Naga > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[8];
            Iterator++;
        }
        // Ogre
        if (Ogre > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[9];
            Iterator++;
        }
        // Orc
        if (Orc > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[10];
            Iterator++;
        }
        // Troll
        if (Troll > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[11];
            Iterator++;
        }
        // Undead
        if (Undead > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[12];
            Iterator++;
        }
        // Satyr
        if (Satyr > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Races_pics[13];
            Iterator++;
        }
        // Assasin
        if (Assasin > 0)
        {
            // Classses_pics uses indexes 0–9 in the order of these class blocks, starting with
            // Assasin and ending with Warrior.
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[0];
            Iterator++;
        }
        // DemonHunter
        if (DemonHunter > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[1];
            Iterator++;
        }
        // Druid
        if (Druid > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[2];
            Iterator++;
        }
        // Hunter
        if (Hunter > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[3];
            Iterator++;
        }
        // Knight
        if (Knight > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[4];
            Iterator++;
        }
        // Mage
        if (Mage > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[5];
            Iterator++;
        }
        // Mech
        if (Mech > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[6];
            Iterator++;
        }
        // Shaman
        if (Shaman > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[7];
            Iterator++;
        }
        // Warlock
        if (Warlock > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[8];
            Iterator++;
        }
        // Warrior
        if (Warrior > 0)
        {
            ArrayOfEffectPics[Iterator].sprite = Data.Classses_pics[9];
            Iterator++;
        }

        // The slots after the last placed icon are blanked, so icons from an earlier unit do not
        // remain; when every slot is in use, the loop does nothing.
        for (int i = Iterator; i < ArrayOfEffectPics.Length; i++)
        {
            ArrayOfEffectPics[i].sprite = EmptySprite;
        }
    }
}
