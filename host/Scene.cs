// The engine's part: builds the game or menu scene as the engine's scene file would (objects,
// components, inspector values, wiring), runs its frames and plays a player's input into it.
// Missing art is blank placeholder sprites named after what they show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// One frame moves the engine on by a thirtieth of a second, and Wait turns seconds into frames
    /// with it.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    const int Units = 133;
    /// <summary>
    /// Races and Classes each end with "Neutral". They also name the placeholder race and class
    /// pictures in FillUnitTable.
    /// </summary>
    static readonly string[] Races = { "Beast", "Demon", "Dragon", "Dwarf", "Elemental", "Elf", "Goblin", "Human", "Naga", "Ogre", "Orc", "Troll", "Undead", "Satyr", "Neutral" };
    static readonly string[] Classes = { "Assasin", "Demon Hunter", "Druid", "Hunter", "Knight", "Mage", "Mech", "Shaman", "Warlock", "Warrior", "Neutral" };
    /// <summary>
    /// One row per tier, each cloned into both Gameplay and Enemy. Every column of the five rows
    /// sums to 100; the fifth column, for example, is 40 + 35 + 23 + 2 + 0.
    /// </summary>
    static readonly int[][] TierChances =
    {
        new[] { 100, 70, 60, 50, 40, 33, 30, 24, 22, 19 },
        new[] { 0, 30, 35, 35, 35, 30, 30, 30, 30, 25 },
        new[] { 0, 0, 5, 15, 23, 30, 30, 30, 25, 25 },
        new[] { 0, 0, 0, 0, 2, 7, 10, 15, 20, 25 },
        new[] { 0, 0, 0, 0, 0, 0, 0, 1, 3, 6 },
    };
    static readonly int[] ExpLevels = { 0, 1, 2, 4, 8, 14, 22, 32, 44, 58, 74, 99999 };
    static readonly int[] TierSizes = { 16, 14, 12, 8, 4 };
    /// <summary>
    /// The menu's six weapon prices in order; each is set as the BuyWeapon's Cost and printed as
    /// its price label.
    /// </summary>
    static readonly int[] WeaponCosts = { 4, 8, 12, 16, 20, 30 };

    /// <summary>Buttons by name: the object that must be visible, and its press and release.</summary>
    public readonly Dictionary<string, (GameObject Button, Action Down, Action Up)> Buttons = new Dictionary<string, (GameObject, Action, Action)>();
    public ChessData Data;
    public FieldData Field;
    public ChessGameplay Gameplay;
    public ChessRounds Rounds;
    public ChessEnemyAI Enemy;
    public GamplayField GameField;
    public ChessPlayers Players;
    public ChessGUI GUI;
    public EquipmentInGame Equipment;
    public MenuData Menu;
    public BtnShowAd Ad;
    /// <summary>
    /// The drop target for Sell, at world (7, 0, 6), outside the grid of cells.
    /// </summary>
    Transform SellCell;

    public static Scene Build(string name)
    {
        // Input flags are static, so they are cleared here along with the engine; otherwise a
        // press left over from an earlier build would reach the new scene's first frame.
        Engine.Reset();
        Input.MouseDown = Input.MouseHeld = Input.MouseUp = false;
        Input.KeyDown = KeyCode.None;
        var scene = new Scene();
        if (name == "menu")
        {
            scene.BuildMenu();
        }
        else
        {
            scene.BuildGame();
        }
        return scene;
    }

    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        var made = new GameObject(name, types);
        // A parented object is moved to its parent's origin; a root object keeps the position the
        // constructor gave it.
        if (parent != null)
        {
            made.transform.parent = parent;
            made.transform.localPosition = new Vector3(0, 0, 0);
        }
        return made;
    }

    static RectTransform Panel(string name, Transform parent, float x, float y, params Type[] types)
    {
        // A RectTransform is always added, so every panel, text and picture can be placed by
        // anchoredPosition and takes part in Visible's off-screen test.
        var rect = Make(name, parent, types.Append(typeof(RectTransform)).ToArray()).GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(x, y);
        return rect;
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        var label = Panel(name, parent, 0, 0, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent, Sprite sprite = null)
    {
        var image = Panel(name, parent, 0, 0, typeof(Image)).GetComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    void Button(string name, GameObject button, Action down, Action up)
    {
        // Registering a second button under the same name replaces the first.
        Buttons[name] = (button, down, up);
    }

    void BuildGame()
    {
        // The camera is made first; the arrow takes it through Camera.main, and Screen projects
        // every drag point with it.
        Make("Camera", null, typeof(Camera));
        var canvas = Panel("Canvas", null, 0, 0);
        var prefabs = Make("Prefabs", null);
        // The templates sit under an inactive root, so they are never activeInHierarchy and Show
        // never lists them.
        prefabs.SetActive(false);

        // The floating text used for misses, blocks and crits.
        var floating = Make("FloatingText", prefabs.transform, typeof(ShowSomeDamage), typeof(TextMeshProUGUI));
        // The popup's ShowSomeDamage gets the text on its own object; the projectile and all six
        // piece templates share this one floating template.
        floating.GetComponent<ShowSomeDamage>().Text = floating.GetComponent<TextMeshProUGUI>();

        var projectile = Make("Projectile", prefabs.transform, typeof(ChessProjectile), typeof(MeshRenderer), typeof(ParticleSystem));
        projectile.GetComponent<ChessProjectile>().Parts = projectile.GetComponent<ParticleSystem>();
        projectile.GetComponent<ChessProjectile>().CritNum = floating;

        // Each piece template has ChessBase and ChessLogic plus a child "Hero" sprite renderer for
        // ChessBase; friendly and enemy templates are built the same way.
        GameObject Piece(string name)
        {
            var piece = Make(name, prefabs.transform, typeof(ChessBase), typeof(ChessLogic));
            piece.GetComponent<ChessBase>().HeroSprite = Make("Hero", piece.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
            piece.GetComponent<ChessLogic>().MissBlock = floating;
            return piece;
        }

        // An hp bar template is a panel whose OpeningCrate gets a fill picture and a hit text from
        // its children.
        GameObject HpBar(string name)
        {
            var bar = Panel(name, prefabs.transform, 0, 0, typeof(OpeningCrate)).GetComponent<OpeningCrate>();
            bar.Fill = Picture("HpFill", bar.transform).GetComponent<RectTransform>();
            bar.DamageText = Text("HpHit", bar.transform);
            return bar.gameObject;
        }

        // All game-logic components share one object, so the GetComponent calls inside FieldData
        // and BonusesController find one another.
        var game = Make("Game", null, typeof(ChessData), typeof(ChessCreator), typeof(FieldData), typeof(ChessGameplay), typeof(ChessRounds), typeof(ChessEnemyAI), typeof(BonusesController), typeof(GamplayField), typeof(SkillsSpawner), typeof(ChessPlayers));
        Data = game.GetComponent<ChessData>();
        Field = game.GetComponent<FieldData>();
        Gameplay = game.GetComponent<ChessGameplay>();
        Rounds = game.GetComponent<ChessRounds>();
        Enemy = game.GetComponent<ChessEnemyAI>();
        GameField = game.GetComponent<GamplayField>();
        Players = game.GetComponent<ChessPlayers>();
        // This must run before ChessPool and AllDemons below, which read Data.Name and Data.Race1.
        FillUnitTable();

        var creator = game.GetComponent<ChessCreator>();
        creator.Tier1 = Piece("Tier1");
        creator.Tier2 = Piece("Tier2");
        creator.Tier3 = Piece("Tier3");
        creator.EnemyTier1 = Piece("EnemyTier1");
        creator.EnemyTier2 = Piece("EnemyTier2");
        creator.EnemyTier3 = Piece("EnemyTier3");
        creator.FriendlyHp = HpBar("FriendlyHp");
        creator.EnemyHp = HpBar("EnemyHp");
        creator.ChessWrapper = Make("Pieces", null).transform;
        creator.HpWrapper = Panel("HpBars", canvas, 0, 0);
        creator.Canv = canvas;
        creator.GameField = GameField;
        creator.Projectile = projectile;

        // Board cell (row r, column c) stands at world (c, 0, r); the sell cell is off the board.
        Field.GridsWrapper = Make("Grids", null).transform;
        // Cells are made row by row and column by column because FieldData.Start takes cell (i, j)
        // as child i * 6 + j of GridsWrapper. Reordering these loops would scramble the board; row
        // 6 is the bench.
        for (int r = 0; r < 7; r++)
        {
            for (int c = 0; c < 6; c++)
            {
                Make("Cell " + r + " " + c, Field.GridsWrapper).transform.position = new Vector3(c, 0, r);
            }
        }
        SellCell = Make("Sell", null).transform;
        SellCell.position = new Vector3(7, 0, 6);

        Gameplay.Data = Data;
        Gameplay.Rounds = Rounds;
        Gameplay.Field = Field;
        Gameplay.Hp = 100;
        // Each unit's pool is 40 - 6 * cost, so a cost-1 unit gets 34 and a cost-5 unit gets 10.
        // Table slots with no name get 0.
        Gameplay.ChessPool = Enumerable.Range(0, Units).Select(i => Data.Name[i] == "" ? 0 : 40 - 6 * Data.Cost[i]).ToArray();
        Gameplay.ChessPoolMax = new int[Units];
        // Cloning gives each component its own arrays, so what Gameplay or Enemy changes never
        // reaches the static tables or the other component.
        Gameplay.Tier1Chance = (int[])TierChances[0].Clone();
        Gameplay.Tier2Chance = (int[])TierChances[1].Clone();
        Gameplay.Tier3Chance = (int[])TierChances[2].Clone();
        Gameplay.Tier4Chance = (int[])TierChances[3].Clone();
        Gameplay.Tier5Chance = (int[])TierChances[4].Clone();
        Gameplay.ChessOfTiersNums = (int[])TierSizes.Clone();
        Gameplay.ChessPack = new int[5];
        Gameplay.EnabledSlots = new bool[5];
        Gameplay.ExpLevels = (int[])ExpLevels.Clone();
        // Each value gets its own canvas text, so Show prints it under its own object name, such
        // as "Gold".
        Gameplay.T_HP = Text("Hp", canvas);
        Gameplay.T_Gold = Text("Gold", canvas);
        Gameplay.T_Level = Text("Level", canvas);
        Gameplay.T_Exp = Text("Exp", canvas);
        Gameplay.T_Chess = Text("Units", canvas);
        Gameplay.T_Round = Text("Round", canvas);
        Gameplay.T_Chance1 = Text("Chance1", canvas);
        Gameplay.T_Chance2 = Text("Chance2", canvas);
        Gameplay.T_Chance3 = Text("Chance3", canvas);
        Gameplay.T_Chance4 = Text("Chance4", canvas);
        Gameplay.T_Chance5 = Text("Chance5", canvas);

        Enemy.Data = Data;
        Enemy.Gameplay = Gameplay;
        Enemy.Bonuses = game.GetComponent<BonusesController>();
        Enemy.Hp = 100;
        Enemy.HpT = Text("EnemyHp", canvas);
        Enemy.ExpLevels = (int[])ExpLevels.Clone();
        Enemy.ChessOfTiersNums = (int[])TierSizes.Clone();
        Enemy.FieldChess = Enumerable.Repeat(666, 10).ToArray();
        Enemy.ExtraChess = Enumerable.Repeat(666, 30).ToArray();
        Enemy.TempChess = Enumerable.Repeat(666, 40).ToArray();
        Enemy.FavoriteRandom = "";
        // Take(14) and Take(10) drop the trailing "Neutral" from both lists.
        Enemy.AllRaces = Races.Take(14).ToArray();
        Enemy.AllClasses = Classes.Take(10).ToArray();
        // The names of all units whose first race is Demon, in table order.
        Enemy.AllDemons = Enumerable.Range(0, Units).Where(i => Data.Race1[i] == "Demon").Select(i => Data.Name[i]).ToArray();
        Enemy.Tier1Chance = (int[])TierChances[0].Clone();
        Enemy.Tier2Chance = (int[])TierChances[1].Clone();
        Enemy.Tier3Chance = (int[])TierChances[2].Clone();
        Enemy.Tier4Chance = (int[])TierChances[3].Clone();
        Enemy.Tier5Chance = (int[])TierChances[4].Clone();

        // The controls panel: the shop, experience, lock and fight buttons.
        var controls = Panel("Controls", canvas, 50, 60);
        var shop = Make("Shop", controls, typeof(MainPopVidget)).GetComponent<MainPopVidget>();
        shop.Gameplay = Gameplay;
        shop.Data = Data;
        shop.Slots = new GameObject[5];
        shop.Names = new TextMeshProUGUI[5];
        shop.Costs = new TextMeshProUGUI[5];
        shop.Portraits = new Image[5];
        // Five shop slots, 100 apart, each starting inactive. Until a slot is activated its Buy
        // button is not Visible, and clicking it returns false.
        for (int i = 0; i < 5; i++)
        {
            var slot = Panel("Slot" + i, controls, 100 * i, 0);
            slot.gameObject.SetActive(false);
            var buy = Panel("Buy" + i, slot, 0, 0, typeof(BtnBuyChess)).GetComponent<BtnBuyChess>();
            buy.Gameplay = Gameplay;
            buy.MainPop = shop;
            buy.BtnIndex = i;
            Button("Buy" + i, buy.gameObject, buy.DownState, buy.UpState);
            shop.Slots[i] = slot.gameObject;
            shop.Names[i] = Text("Name" + i, slot);
            shop.Costs[i] = Text("Cost" + i, slot);
            shop.Portraits[i] = Picture("Portrait" + i, slot);
        }
        var addExp = Panel("AddExp", controls, 550, 0, typeof(AddExp)).GetComponent<AddExp>();
        addExp.Gameplay = Gameplay;
        Button("AddExp", addExp.gameObject, addExp.DownState, addExp.UpState);
        var lockButton = Panel("Lock", controls, 650, 0, typeof(LockChessBtn)).GetComponent<LockChessBtn>();
        lockButton.LockedSprite = new Sprite("Locked");
        lockButton.UnlockedSprite = new Sprite("Unlocked");
        // The icon starts on the "Unlocked" sprite, and Show prints whichever sprite it holds.
        lockButton.LockImage = Picture("LockIcon", lockButton.transform, lockButton.UnlockedSprite);
        Button("Lock", lockButton.gameObject, lockButton.DownState, lockButton.UpState);
        var fight = Panel("Fight", controls, 750, 0);
        // Fight has no press action, only a release that calls Rounds.FightPhazeStart.
        Button("Fight", fight.gameObject, null, Rounds.FightPhazeStart);

        // The piece info window, its close button and the end windows.
        var info = Panel("ChessInfo", canvas, 0, 9999, typeof(ChessPopVidget)).GetComponent<ChessPopVidget>();
        // Every public TextMeshProUGUI field of ChessPopVidget gets a label named "Info" plus the
        // field name without its first two characters; a field T_Hp, say, would get "InfoHp". A
        // field name shorter than two characters would throw.
        foreach (var field in typeof(ChessPopVidget).GetFields().Where(f => f.FieldType == typeof(TextMeshProUGUI)))
        {
            field.SetValue(info, Text("Info" + field.Name.Substring(2), info.transform));
        }
        info.Portrait = Picture("InfoPortrait", info.transform);
        info.ClassPic = Picture("ClassPic", info.transform);
        info.RacePic = Picture("RacePic", info.transform);
        info.AbilityPic = Picture("AbilityPic", info.transform);
        info.TierPic = Picture("TierPic", info.transform);
        info.ArrayOfEffectPics = Enumerable.Range(0, 8).Select(i => Picture("Effect" + i, info.transform)).ToArray();
        info.TierSprites = new[] { new Sprite("Tier 1"), new Sprite("Tier 2"), new Sprite("Tier 3") };
        info.Data = Data;
        // Close is a child of the info window, so it is Visible only while OpenChess has moved the
        // window to (0, 0); CloseAll parks it back at 9999.
        var close = Panel("Close", info.transform, 300, 300);

        var gui = Make("GUI", null, typeof(ChessGUI)).GetComponent<ChessGUI>();
        GUI = gui;
        gui.ChessPop = info;
        gui.Controls = controls;
        // Both end windows start parked at 9999 and appear when ShowWinner or ShowLooser moves
        // them to (0, 0); while either is shown, Covered blocks every button outside it.
        gui.Winner = Panel("Winner", canvas, 0, 9999);
        Text("WinnerText", gui.Winner, "You win!");
        gui.Looser = Panel("Looser", canvas, 0, 9999);
        Text("LooserText", gui.Looser, "You lose!");
        Button("Close", close.gameObject, null, gui.CloseAll);

        var banner = Panel("Banner", canvas, 0, 9999, typeof(ShowBegins)).GetComponent<ShowBegins>();
        banner.Rounds = Rounds;
        banner.Text = Text("BannerText", banner.transform);

        Rounds.Enemy = Enemy;
        Rounds.MainPop = shop;
        Rounds.Gameplay = Gameplay;
        Rounds.GUI = gui;
        Rounds.Extra = controls;
        Rounds.Show = banner;
        Rounds.GameField = GameField;
        Rounds.FieldDat = Field;
        Rounds.TimerT = Text("Timer", canvas);
        Rounds.TimerT.GetComponent<RectTransform>().anchoredPosition = new Vector2(-900, 0);
        Rounds.LockBtn = lockButton;

        // The drag arrow: its body and circle are its first two children.
        var arrow = Make("Arrow", null, typeof(ArrowController), typeof(SpriteRenderer)).GetComponent<ArrowController>();
        arrow.Body = Make("ArrowBody", arrow.transform, typeof(SpriteRenderer)).transform;
        arrow.Circ = Make("ArrowCircle", arrow.transform, typeof(SpriteRenderer)).transform;
        // Camera.main finds the camera made at the top of BuildGame.
        arrow.MainCam = Camera.main;
        arrow.Field = Field;
        arrow.SellGrid = SellCell;
        arrow.GUI = gui;
        arrow.PartsSell = Make("SellParticles", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();

        Equipment = Panel("Equipment", canvas, 0, 0, typeof(EquipmentInGame)).GetComponent<EquipmentInGame>();
        // Six weapon pictures with sprites "Weapon 0" to "Weapon 5", the same sprite names the
        // menu uses.
        Equipment.Weapons = Enumerable.Range(0, 6).Select(i => Picture("Weapon" + i, Equipment.transform, new Sprite("Weapon " + i)).gameObject).ToArray();
    }

    /// <summary>ChessData's inspector arrays, from the unit table shipped with the game.</summary>
    void FillUnitTable()
    {
        // The first line is a header and is skipped. Each other line is split on tabs, and its
        // column 0 is the unit's index in every array.
        string[][] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ChessData.tsv")).Skip(1).Select(l => l.Split('\t')).ToArray();
        T[] Column<T>(int column, Func<string, T> read, T empty)
        {
            // Each array has Units entries filled with the empty value, so an index with no row
            // keeps "", false, 0 or null.
            T[] values = Enumerable.Repeat(empty, Units).ToArray();
            foreach (string[] row in rows)
            {
                // A repeated index keeps the later row's value, and an index of Units or more
                // throws.
                values[int.Parse(row[0])] = read(row[column]);
            }
            return values;
        }
        Data.Name = Column(1, s => s, "");
        Data.Race1 = Column(2, s => s, "");
        Data.Class1 = Column(3, s => s, "");
        Data.Ranged = Column(4, bool.Parse, false);
        Data.Health = Column(5, int.Parse, 0);
        Data.Damage = Column(6, int.Parse, 0);
        Data.Cost = Column(7, int.Parse, 0);
        // AttackSpeed uses the invariant culture so a dot decimal reads the same on any locale.
        Data.AttackSpeed = Column(8, s => float.Parse(s, CultureInfo.InvariantCulture), 0f);
        Data.Armor = Column(9, int.Parse, 0);
        Data.MagicResist = Column(10, int.Parse, 0);
        Data.ManaGain = Column(11, int.Parse, 0);
        // Portrait and ability sprites are placeholders named from column 1, the unit name; units
        // with no row keep null.
        Data.Sprite = Column(1, s => new Sprite("Portrait " + s), null);
        Data.Abilities = Column(1, s => new Sprite("Ability " + s), null);
        Data.RaceText = new string[Units];
        Data.ClassText = new string[Units];
        Data.SkillText = new string[Units];
        Data.ConcreteRace = new Sprite[Units];
        Data.ConcreteClass = new Sprite[Units];
        Data.Races_pics = Races.Select(r => new Sprite("Race " + r)).ToArray();
        Data.Classses_pics = Classes.Select(c => new Sprite("Class " + c)).ToArray();
    }

    /// <summary>
    /// The menu builds no FieldData and no ChessGUI, so Show prints no board here and Covered never
    /// blocks a click.
    /// </summary>
    void BuildMenu()
    {
        var canvas = Panel("Canvas", null, 0, 0);
        Menu = Make("Menu", null, typeof(MenuData)).GetComponent<MenuData>();
        Menu.T_Sweets = Text("Sweets", canvas);
        Ad = Panel("Ad", canvas, 0, -300, typeof(BtnShowAd)).GetComponent<BtnShowAd>();
        Ad.gameId = "0000000";
        Ad.MenuDat = Menu;
        Button("Ad", Ad.gameObject, Ad.DownState, Ad.UpState);
        Menu.Weapons = new BuyWeapon[6];
        for (int i = 0; i < 6; i++)
        {
            // Six weapons 120 apart, x from -300 to 300, each with its price, an "Equipped" text
            // and its picture as children.
            var weapon = Panel("Weapon" + i, canvas, 120 * i - 300, 0, typeof(BuyWeapon)).GetComponent<BuyWeapon>();
            weapon.Index = i;
            weapon.Cost = WeaponCosts[i];
            weapon.Menu = Menu;
            weapon.CostWrapper = Panel("Price" + i, weapon.transform, 26, -74);
            Text("PriceText" + i, weapon.CostWrapper, WeaponCosts[i] + " sweets");
            weapon.Equipped = Text("Equipped" + i, weapon.transform, "Equipped");
            Picture("WeaponPicture" + i, weapon.transform, new Sprite("Weapon " + i));
            Button("Weapon" + i, weapon.gameObject, weapon.DownState, weapon.UpState);
            Menu.Weapons[i] = weapon;
        }
    }

    public void Frame()
    {
        // After the step, the one-frame flags MouseDown, MouseUp and KeyDown are cleared;
        // MouseHeld stays until Drag releases it.
        Engine.Step(FrameTime);
        Input.MouseDown = Input.MouseUp = false;
        Input.KeyDown = KeyCode.None;
    }

    public void Wait(float seconds)
    {
        // Seconds are divided by FrameTime and rounded to nearest, ties to even. Wait 1 runs 30
        // frames, wait 0.1 runs 3, and anything up to half a frame runs none.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Frame();
        }
    }

    /// <summary>Shown: active, and no rectangle on its way up is parked off-screen.</summary>
    public static bool Visible(GameObject shown)
    {
        // Every transform from the object up to the root is checked, and a RectTransform anchored
        // 900 or more away on either axis hides it. For example, Buy0 sits in Slot0 at (0, 0)
        // inside Controls at (50, 60) and is shown; once HideControls moves Controls to y 9999 it
        // is not.
        for (Transform t = shown.transform; t != null; t = t.parent)
        {
            if (t is RectTransform rect && (Math.Abs(rect.anchoredPosition.x) >= 900 || Math.Abs(rect.anchoredPosition.y) >= 900))
            {
                return false;
            }
        }
        // Only then does activeInHierarchy decide, so an inactive parent such as a shop slot also
        // hides its children.
        return shown.activeInHierarchy;
    }

    /// <summary>Press, a frame, release; a hidden button, or one under a shown end window, takes no click.</summary>
    public bool Click(string name)
    {
        // An unregistered name, a hidden or inactive button, or one covered by an end window
        // returns false and runs neither action.
        if (!Buttons.TryGetValue(name, out var button) || !Visible(button.Button) || Covered(button.Button))
        {
            return false;
        }
        // Press and release each get their own frame, so the press has one engine step to take
        // effect before the release.
        Handle(button.Down);
        Frame();
        Handle(button.Up);
        Frame();
        return true;
    }

    /// <summary>The Winner and Looser windows cover the screen in front of the controls.</summary>
    bool Covered(GameObject button)
    {
        // Only the game scene sets GUI, so in the menu nothing is ever covered.
        if (GUI == null)
        {
            return false;
        }
        foreach (RectTransform window in new[] { GUI.Winner, GUI.Looser })
        {
            // A shown end window covers every button outside its own subtree; buttons inside it
            // stay clickable.
            if (Visible(window.gameObject) && !Within(button.transform, window))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Walks up the parents and is true when window is the part itself or any ancestor; reaching
    /// the root gives false.
    /// </summary>
    static bool Within(Transform part, Transform window) => part != null && (part == window || Within(part.parent, window));

    static void Handle(Action action)
    {
        try
        {
            // A null action, such as Fight's press, is skipped. An exception from a handler goes
            // to Engine.Fail instead of leaving Click.
            action?.Invoke();
        }
        catch (Exception error)
        {
            Engine.Fail(error);
        }
    }

    static Vector3 Screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    /// <summary>
    /// Field.Grids is filled in FieldData.Start, so board drags read cell positions only after that
    /// has run; each world position is projected to a screen point.
    /// </summary>
    Vector3 Cell(int row, int column) => Screen(Field.Grids[row, column].position);

    /// <summary>Press on one point, hold over the other, release there.</summary>
    public void Drag(Vector3 from, Vector3 to)
    {
        // Three frames: press on the start point with MouseDown and MouseHeld, hold over the end
        // point after Frame has cleared MouseDown, then release there with MouseUp.
        Input.mousePosition = from;
        Input.MouseDown = Input.MouseHeld = true;
        Frame();
        Input.mousePosition = to;
        Frame();
        Input.MouseHeld = false;
        Input.MouseUp = true;
        Frame();
    }

    public void Drag(int row, int column, int toRow, int toColumn) => Drag(Cell(row, column), Cell(toRow, toColumn));

    /// <summary>
    /// Drags from a board cell to the off-board sell target.
    /// </summary>
    public void Sell(int row, int column) => Drag(Cell(row, column), Screen(SellCell.position));

    /// <summary>
    /// A tap is a drag that starts and ends on the same cell.
    /// </summary>
    public void Tap(int row, int column) => Drag(Cell(row, column), Cell(row, column));

    public void Key(KeyCode key)
    {
        // KeyDown lasts exactly one frame, since Frame clears it.
        Input.KeyDown = key;
        Frame();
    }

    /// <summary>What the screen shows: texts and pictures by object name, then the board.</summary>
    public string Show()
    {
        // Texts and pictures come out in FindObjectsOfType's order, each under its object's name.
        var screen = new StringBuilder();
        foreach (Component part in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            // Texts that are empty or not Visible are left out.
            if (part is TextMeshProUGUI text && text.text != "" && Visible(part.gameObject))
            {
                Color c = text.color;
                // A tint is added only when the colour is not opaque white, each channel to at
                // most two decimals; red prints " (colour 1 0 0 1)".
                string tint = c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : $" (colour {c.r:0.##} {c.g:0.##} {c.b:0.##} {c.a:0.##})";
                screen.AppendLine(part.gameObject.name + ": " + text.text + tint);
            }
            if (part is Image image && image.sprite != null && Visible(part.gameObject))
            {
                screen.AppendLine(part.gameObject.name + ": [" + image.sprite.name + "]");
            }
        }
        // Board rows print from the bench row 6 down to row 0. Each line gives the cell, the unit
        // name by ChessID, the tier, the hp, and "opponent" for enemy pieces.
        for (int r = 6; Field != null && r >= 0; r--)
        {
            for (int c = 0; c < 6; c++)
            {
                if (Field.Chess[r, c] != null)
                {
                    ChessLogic piece = Field.Chess[r, c].GetComponent<ChessLogic>();
                    screen.AppendLine($"({r},{c}) {Data.Name[piece.ChessID]} tier {piece.Tier} Hp {piece.Hp}{(piece.Enemy ? " opponent" : "")}");
                }
            }
        }
        return screen.ToString();
    }
}
