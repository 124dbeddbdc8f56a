/*
 * Drives one piece of a 6x6 auto-battle board: it holds the piece's stats, picks targets, hops
 * between squares, fires attacks and takes damage. InitilizeStats loads base stats from ChessData
 * by ChessID and Tier, and NullifyBonuses followed by UpdateBonuses rebuilds the live stats from
 * those bases and the synergy flags. While FightPhaze is true, Update ticks the cast, regen,
 * attack and move timers, calls ChooseTarget every frame and then runs either PerformAttack or
 * PerformMove. All pieces share the GameField grids (ArrayOfFigures, RoundEnemy, RoundFriends),
 * which PerformMove and DestroyChess rewrite, so one piece's move shows up in the next search of
 * any other piece. In most searches a coordinate of 666 marks an empty list slot or no chosen
 * square.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class ChessLogic : MonoBehaviour {

    /// <summary>
    /// Chooses the side. When false, hostile squares are read from GameField.RoundEnemy; when true,
    /// from RoundFriends. PerformMove and DestroyChess update the matching grid.
    /// </summary>
    public bool Enemy = false;
    /// <summary>
    /// Set true by CheckCloseTarget when a hostile figure is in reach, and set false by
    /// ChooseTarget when none is. Update attacks while it is true and moves otherwise.
    /// </summary>
    public bool Targeted= false;

    /// <summary>
    /// Hostile in reach that PerformAttack fires at. ChooseTarget does not clear it when reach is
    /// lost, but Targeted going false stops the attacks.
    /// </summary>
    public ChessLogic Target;
    /// <summary>
    /// Hostile the piece is walking toward. PerformMove does nothing while it is null.
    /// </summary>
    public ChessLogic TargetDistanced;
    /// <summary>
    /// Board square for the next hop, in grid units 0 to 5. (666, 666) means no square, and
    /// PerformMove skips it.
    /// </summary>
    public Vector2 JumpTarget;

  


    public string Race;
    public string Class;

    /// <summary>
    /// Health bar. Update feeds it the Hp fraction and MaxHp, and the damage methods notify it
    /// through HpHit before Hp is lowered.
    /// </summary>
    public OpeningCrate MyHp;
    public int Hp;
    public int MaxHp ;

    /// <summary>
    /// Base_ values come from ChessData in InitilizeStats. NullifyBonuses restores the live stats
    /// to them, and UpdateBonuses builds the live stats on top of them, so bonuses derived from
    /// them are recomputed rather than stacked.
    /// </summary>
    public int Base_MaxHp;
    public bool Ranged;
    public int Damage;

    public int Base_Damage;

    public float AttackTime;

    public float Base_AttackTime;

    public int Armor;

    public int Base_Armor;
    /// <summary>
    /// Whole-number percent derived from Armor at the top of every Update, so an Armor change takes
    /// effect on the next frame.
    /// </summary>
    public float PhysResist;
    public int MagicResist;

    /// <summary>
    /// Percent chance compared with Random.Range(1, 100). Its integer form returns 1 to 99, so a
    /// value of 25 crits on 25 of 99 rolls and 0 never crits.
    /// </summary>
    public float CriticalChance;
    /// <summary>
    /// Damage multiplier for a crit. NullifyBonuses sets it to 1.
    /// </summary>
    public float CriticalStrike;
    /// <summary>
    /// Seconds that UpdateBonuses adds to both start timers, so a piece with more delay acts later
    /// at the start of a fight.
    /// </summary>
    public float InitiativeDelay;
    public float Evasion;

    public float Lifesteal;
    public int HpRegen;
    public int BlockChance;

    /// <summary>
    /// Star level that multiplies base health and damage in InitilizeStats.
    /// </summary>
    public int Tier;

    /// <summary>
    /// Row index into every ChessData stat array.
    /// </summary>
    public int ChessID;
    public float TimerToAction = 0;
    public float TimerToAttack = 0;
    public float TimerToCheckTarget = 0;
    /// <summary>
    /// Grid square the piece occupies, held as whole numbers 0 to 5 and cast to int for array
    /// lookups. PerformMove changes it.
    /// </summary>
    public Vector2 Coordinates;
    /// <summary>
    /// Shared board state. ArrayOfFigures holds the object on each square, and RoundEnemy and
    /// RoundFriends flag the occupied squares of each side.
    /// </summary>
    public GamplayField GameField;
    public FieldData FieldDat;

    private ChessData Data;

    /// <summary>
    /// Seconds until the first skill spawn of a fight. After each spawn Update resets it to 60.
    /// </summary>
    private float CastDelay=5;

   
    /// <summary>
    /// Ten-slot list that OnRoundStart empties.
    /// </summary>
    public ChessLogic[] EnemiesList = new ChessLogic[10];
   
   


    /// <summary>
    /// Counts down to the next once-per-second regen tick.
    /// </summary>
    private float RegenTimer = 0;
    // Use this for initialization
    void Start () {
        // Keeps the piece idle until FightPhaze is set to true.
        FightPhaze = false;
    }

    public void OnRoundStart()
    {
        // Clears all ten slots. The bound matches the array's fixed length.
        for (int i = 0; i < 10; i++)
        {
            EnemiesList[i] = null;
        }
    }

    /// <summary>
    /// Must run after FieldDat, ChessID and Tier are set. Health and damage scale linearly with
    /// Tier: a Health entry of 500 at Tier 2 gives 1000. Live stats start equal to the bases, and
    /// Hp starts full.
    /// </summary>
    public void InitilizeStats()
    {

        Data =FieldDat.GetComponent<ChessData>();

        Ranged = Data.Ranged[ChessID];


        Base_Armor = Data.Armor[ChessID];
        Base_MaxHp = Data.Health[ChessID] * Tier;
        Base_Damage = Data.Damage[ChessID] * Tier;
        Base_AttackTime = Data.AttackSpeed[ChessID];


        Class = Data.Class1[ChessID];
        Race = Data.Race1[ChessID];

        MagicResist = Data.MagicResist[ChessID];

        Armor = Base_Armor;
        Damage = Base_Damage;
        MaxHp = Base_MaxHp;
        AttackTime = Base_AttackTime;

        Hp = Base_MaxHp;
        MaxHp = Base_MaxHp;

        TimerToAttack = AttackTime;
        // Random start delay of 0 to 0.1 s, so pieces that start together do not all make their
        // first hop on the same frame.
        TimerToAction = Random.Range(0.0f, 0.1f);
    }
    // Update is called once per frame
    void Update () {
        // Armour becomes a percentage reduction that flattens out as armour grows, floored to a
        // whole number. With Armor 10 it is 0.52 / (0.9 + 0.48) = 0.3768, giving 37. With Armor 0
        // it is 0. Negative armour (for example from the undead bonus) gives a negative value,
        // never below -109, which makes GetDamage deal more than the raw hit.
        PhysResist = Mathf.FloorToInt(0.052f * Armor / (0.9f + 0.048f * Mathf.Abs(Armor)) * 100);
      
        if (FightPhaze==true)
        {
            // The skill timer runs only while fighting. SkillsSpawner receives this piece as the
            // caster.
            CastDelay -= Time.deltaTime;

            if(CastDelay<=0)
            {
                CastDelay = 60 ;
                FieldDat.GetComponent<SkillsSpawner>().Spawn(this);
            }

            // Regen applies once per second. HpRegen can be negative through the mage bonuses, so
            // this tick can kill the piece. Hp pushed above MaxHp by lifesteal is also clamped
            // here.
            RegenTimer -= Time.deltaTime;
            if (RegenTimer <= 0)
            {
                RegenTimer = 1f;
                Hp += HpRegen;
                if(Hp>=MaxHp)
                {
                    Hp = MaxHp;
                }
                if(Hp<=0)
                {
                    DestroyChess();
                }
            }

            // Health bar fill as a 0 to 1 fraction. The float cast avoids integer division, which
            // would give 0 for any Hp below MaxHp.
            MyHp.prograess = (float)Hp / MaxHp;
            MyHp.MaxHp = MaxHp;

            TimerToCheckTarget -= Time.deltaTime;

          
                // The target search runs on every fighting frame, so a dead target or a hostile
                // stepping into reach is noticed at once. This method does not read
                // TimerToCheckTarget.
                ChooseTarget();

            // In reach, the attack timer counts down, fires, and restarts at AttackTime. For
            // example, AttackTime 1.2 gives one shot every 1.2 s.
            if (Targeted == true)
            {
                TimerToAttack -= Time.deltaTime;
                if (TimerToAttack <= 0)
                {
                    TimerToAttack = (AttackTime);
                    PerformAttack();

                }

            }
            else
            {

                // Out of reach, the attack timer is held full, so the first shot after arriving
                // waits a whole AttackTime. Meanwhile a hop is made every 0.7 to 1.0 s.
                TimerToAttack = AttackTime;
                TimerToAction -= Time.deltaTime;
                if (TimerToAction <= 0)
                {

                    TimerToAction = 0.7f + Random.Range(0.0f, 0.3f);

                    PerformMove();
                 

                }
            }

          
        }

        

        
        
        

    }

    /// <summary>
    /// Searches the square of side 2*Range+1 around the piece (3x3 for Range 1, 5x5 for Range 2),
    /// so diagonals count as in reach. Hostile squares go into a ten-slot list padded with (666,
    /// 666), and the nearest by straight-line distance wins. Returns true whenever a hostile flag
    /// is found, but sets Target and Targeted only if that square also holds an object in
    /// ArrayOfFigures.
    /// </summary>
    bool CheckCloseTarget(int Range)
    {
        bool ReturnValue = false;
        Vector2 ReturnCoordinates = new Vector2(0,0);
        Vector2[] CoorsList = new Vector2[10];
        int i = 0;
        Vector2 MoveTarget = new Vector2(0, 0);

        for (int c = 0; c < 10; c++)
        {
            CoorsList[c] = new Vector2(666, 666);
        }

        for (int a = -Range; a <= Range; a++)
        {
            for (int b = -Range; b <= Range; b++)
            {
                int x = 0;
                int y = 0;
                // Offsets that fall off the board are skipped, so no square is recorded twice.
                x = (int)(Coordinates.x + a);
                y = (int)(Coordinates.y + b);
                if (x < 0 || x > 5 || y < 0 || y > 5) continue;

                if (Enemy == false)
                {
                    if (GameField.RoundEnemy[x, y] == true)
                    {
                        CoorsList[i] = new Vector2(x, y);
                        i++;
                    }

                }
                else
                {
                    if (GameField.RoundFriends[x, y] == true)
                    {
                        CoorsList[i] = new Vector2(x, y);
                        i++;
                    }
                }
            }
        }
        // A real square on the 6x6 board is under 8 away, while a padding slot is over 600 away,
        // so s under 100 means a hostile was found. Example: at (2,2) with hostiles at (3,3) and
        // (2,3), the distances are 1.41 and 1, so (2,3) is chosen. Ties keep the earlier slot.
        int p = 0;
        float s = 666;
        for (int c = 0; c < 10; c++)
        {


            if (Vector2.Distance(Coordinates, CoorsList[c]) < s)
            {
                s = Vector2.Distance(Coordinates, CoorsList[c]);
                p = c;

            }

        }
        MoveTarget = CoorsList[p] ;



        if (s < 100) { ReturnValue = true; ReturnCoordinates = MoveTarget;

            if ((GameField.ArrayOfFigures[(int)ReturnCoordinates.x, (int)ReturnCoordinates.y] != null))
            {
                Target = GameField.ArrayOfFigures[(int)ReturnCoordinates.x, (int)ReturnCoordinates.y].GetComponent<ChessLogic>();
                Targeted = true;
            }

        }
        return ReturnValue;

    }


    /// <summary>
    /// Every piece first checks the 3x3 ring, and ranged pieces then try the 5x5 ring. Only when
    /// both fail is a walking target picked: assassins go for the farthest hostile, all others for
    /// the nearest. Targeted is then cleared so that Update moves instead of attacking.
    /// </summary>
    public void ChooseTarget()
    {
        
        bool Success = false;

        Success =CheckCloseTarget(1);

        if(Success==false)
        {
            if(Ranged==true)
            {
                Success = CheckCloseTarget(2);

            }

        }


        if (Success != true)
        {
            if (Class == "Assasin")
            {
                DeterminateAssasinTarget();
            }
            else
            {
                DeterminateDistancedTarget();
            }
            Targeted = false;
        }
        
    }

    /// <summary>
    /// Picks the nearest hostile anywhere on the board, then the free square next to it that is
    /// closest to this piece, and stores that square in JumpTarget. The square is within 1 of the
    /// hostile for melee pieces and within 2 for ranged ones, so a ranged piece stops up to 2
    /// squares short, which CheckCloseTarget(2) counts as in reach. With no hostile on the board,
    /// JumpTarget and TargetDistanced keep their old values.
    /// </summary>
    public void DeterminateDistancedTarget()
    {
        Vector2 MoveTarget = new Vector2(666, 666);
        Vector2[] CoorsList = new Vector2[10];
        int i = 0;
        Vector2 Possible;
        for (int c = 0; c < 10; c++)
        {
            CoorsList[c] = new Vector2(666, 666);
        }

        for (int a = 0; a < 6; a++)
        {
            for (int b = 0; b < 6; b++)
            {
                if (Enemy == false)
                {
                    if (GameField.RoundEnemy[a, b] == true)
                    {
                        CoorsList[i] = new Vector2(a, b);
                        i++;
                    }

                }
                else
                {
                    if (GameField.RoundFriends[a, b] == true)
                    {
                        CoorsList[i] = new Vector2(a, b);
                        i++;
                    }
                }

            }

        }

        int p = 0;
        float s = 666;
        for (int c = 0; c < 10; c++)
        {


            if (Vector2.Distance(Coordinates, CoorsList[c]) < s)
            {
                s = Vector2.Distance(Coordinates, CoorsList[c]);
                p = c;

            }
           
        }
        Possible = CoorsList[p];

        if (Possible.x != 666)
        {
            
            if ((GameField.ArrayOfFigures[(int)Possible.x, (int)Possible.y] != null))
            {
                MoveTarget = new Vector2((int)Possible.x, (int)Possible.y);
                TargetDistanced = GameField.ArrayOfFigures[(int)Possible.x, (int)Possible.y].GetComponent<ChessLogic>();

            }


            // Holds up to 25 candidate squares, padded with (666, 666). Offsets are clamped to the
            // board, so near an edge the same square can be listed more than once, which does not
            // change which one is nearest. Only empty squares count, and the piece's own square is
            // never empty because it holds this object.
            Vector2[] JumpLocations = new Vector2[25];

            for (int c = 0; c < 25; c++)
            {
                JumpLocations[c] = new Vector2(666, 666);
            }
            int j = 0;
            if (Ranged == false)
            {
                for (int a = -1; a <= 1; a++)
                {
                    for (int b = -1; b <= 1; b++)
                    {
                        int x = 0;
                        int y = 0;
                        x = Mathf.Clamp((int)(MoveTarget.x + a), 0, 5);
                        y = Mathf.Clamp((int)(MoveTarget.y + b), 0, 5);

                        if ((GameField.ArrayOfFigures[x, y] == null))
                        {
                            JumpLocations[j] = new Vector2(x, y);
                            j++;
                        }
                    }

                }
            }
            else
            {
                for (int a = -2; a <= 2; a++)
                {
                    for (int b = -2; b <= 2; b++)
                    {
                        int x = 0;
                        int y = 0;
                        x = Mathf.Clamp((int)(MoveTarget.x + a), 0, 5);
                        y = Mathf.Clamp((int)(MoveTarget.y + b), 0, 5);
                        if ((GameField.ArrayOfFigures[x, y] == null))
                        {
                            JumpLocations[j] = new Vector2(x, y);
                            j++;
                        }
                    }

                }
            }
                
                

            

            // Example: a ranged piece at (0,0) chasing a hostile at (4,4) scans x and y from 2 to
            // 5 and, if (2,2) is empty, picks it at distance 2.83. A melee piece would scan 3 to 5
            // and pick (3,3).
            int Close = 666;
            float Distance = 666;
            for (int c = 0; c < 25; c++)
            {


                if (Vector2.Distance(Coordinates, JumpLocations[c]) < Distance)
                {
                    Distance = Vector2.Distance(Coordinates, JumpLocations[c]);
                    Close = c;

                }

            }

            
            // Distance under 100 means a free square was found. If every square around the target
            // is taken, TryAgain repeats the search while skipping that target.
            if(Distance<100)
            {
                JumpTarget = JumpLocations[Close];
            }
            else
            {
                TryAgain(MoveTarget);
            }

    }
        
    }


    /// <summary>
    /// Mirror of DeterminateDistancedTarget for assassins: it picks the farthest hostile, then the
    /// free square around it that is farthest from this piece. Padding slots hold the piece's own
    /// square at distance 0, so under the strict greater-than test they can never beat a real
    /// entry.
    /// </summary>
    public void DeterminateAssasinTarget()
    {
        Vector2 MoveTarget = new Vector2(Coordinates.x, Coordinates.y);
        Vector2[] CoorsList = new Vector2[10];
        int i = 0;
        Vector2 Possible;
        for (int c = 0; c < 10; c++)
        {
            CoorsList[c] = new Vector2(Coordinates.x, Coordinates.y);
        }

        for (int a = 0; a < 6; a++)
        {
            for (int b = 0; b < 6; b++)
            {
                if (Enemy == false)
                {
                    if (GameField.RoundEnemy[a, b] == true)
                    {
                        CoorsList[i] = new Vector2(a, b);
                        i++;
                    }

                }
                else
                {
                    if (GameField.RoundFriends[a, b] == true)
                    {
                        CoorsList[i] = new Vector2(a, b);
                        i++;
                    }
                }

            }

        }

        // Example: at (0,0) with hostiles at (1,1) and (5,5), (5,5) wins at distance 7.07.
        int p = 0;
        float s = 0;
        for (int c = 0; c < 10; c++)
        {


            if (Vector2.Distance(Coordinates, CoorsList[c]) > s)
            {
                s = Vector2.Distance(Coordinates, CoorsList[c]);
                p = c;

            }

        }
        Possible = CoorsList[p];

        if (Possible.x != 666)
        {

            if ((GameField.ArrayOfFigures[(int)Possible.x, (int)Possible.y] != null))
            {
                MoveTarget = new Vector2((int)Possible.x, (int)Possible.y);
                TargetDistanced = GameField.ArrayOfFigures[(int)Possible.x, (int)Possible.y].GetComponent<ChessLogic>();

            }


            Vector2[] JumpLocations = new Vector2[25];

            for (int c = 0; c < 25; c++)
            {
                JumpLocations[c] = new Vector2(Coordinates.x, Coordinates.y);
            }
            int j = 0;
            if (Ranged == false)
            {
                for (int a = -1; a <= 1; a++)
                {
                    for (int b = -1; b <= 1; b++)
                    {
                        int x = 0;
                        int y = 0;
                        x = Mathf.Clamp((int)(MoveTarget.x + a), 0, 5);
                        y = Mathf.Clamp((int)(MoveTarget.y + b), 0, 5);

                        if ((GameField.ArrayOfFigures[x, y] == null))
                        {
                            JumpLocations[j] = new Vector2(x, y);
                            j++;
                        }
                    }

                }
            }
            else
            {
                for (int a = -2; a <= 2; a++)
                {
                    for (int b = -2; b <= 2; b++)
                    {
                        int x = 0;
                        int y = 0;
                        x = Mathf.Clamp((int)(MoveTarget.x + a), 0, 5);
                        y = Mathf.Clamp((int)(MoveTarget.y + b), 0, 5);
                        if ((GameField.ArrayOfFigures[x, y] == null))
                        {
                            JumpLocations[j] = new Vector2(x, y);
                            j++;
                        }
                    }

                }
            }




            // Continuing the example for a melee assassin: the clamped ring around (5,5) covers x
            // and y 4 to 5. With (5,5) taken, (4,4) scores 5.66, then (4,5) scores 6.40, and (5,4)
            // only ties it, so (4,5) is chosen. Close stays 666 when no candidate is farther than
            // 0, and JumpTarget then becomes (666, 666), so no hop happens.
            int Close = 666;
            float Distance = 0;
            for (int c = 0; c < 25; c++)
            {


                if (Vector2.Distance(Coordinates, JumpLocations[c]) > Distance)
                {
                    Distance = Vector2.Distance(Coordinates, JumpLocations[c]);
                    Close = c;

                }

            }


            if (Close != 666)
            {
                JumpTarget = JumpLocations[Close];
            }
            else
            {
                JumpTarget = new Vector2(666, 666);
            }

        }

    }


    /// <summary>
    /// Second pass of the distanced search that ignores the hostile square Exception, so the piece
    /// heads for the next nearest hostile when the first one is boxed in. If no free square is
    /// found this time either, JumpTarget is set to (666, 666) and PerformMove skips the tick.
    /// ChooseTarget runs again next frame.
    /// </summary>
    public void TryAgain(Vector2 Exception)
    {
        Vector2 MoveTarget = new Vector2(666, 666);
        Vector2[] CoorsList = new Vector2[10];
        int i = 0;
        Vector2 Possible;
        for (int c = 0; c < 10; c++)
        {
            CoorsList[c] = new Vector2(666, 666);
        }

        for (int a = 0; a < 6; a++)
        {
            for (int b = 0; b < 6; b++)
            {
                if (Enemy == false)
                {
                    if (GameField.RoundEnemy[a, b] == true)
                    {
                        CoorsList[i] = new Vector2(a, b);
                        i++;
                    }

                }
                else
                {
                    if (GameField.RoundFriends[a, b] == true)
                    {
                        CoorsList[i] = new Vector2(a, b);
                        i++;
                    }
                }

            }

        }

        int p = 0;
        float s = 666;
        for (int c = 0; c < 10; c++)
        {


            // Exact vector comparison works here because every square is stored as whole numbers.
            if (Vector2.Distance(Coordinates, CoorsList[c]) < s && CoorsList[c]!=Exception)
            {
                s = Vector2.Distance(Coordinates, CoorsList[c]);
                p = c;

            }

        }
        Possible = CoorsList[p];

        if (Possible.x != 666)
        {

            if ((GameField.ArrayOfFigures[(int)Possible.x, (int)Possible.y] != null))
            {
                MoveTarget = new Vector2((int)Possible.x, (int)Possible.y);
                TargetDistanced = GameField.ArrayOfFigures[(int)Possible.x, (int)Possible.y].GetComponent<ChessLogic>();

            }


            Vector2[] JumpLocations = new Vector2[25];

            for (int c = 0; c < 25; c++)
            {
                JumpLocations[c] = new Vector2(666, 666);
            }
            int j = 0;
            if (Ranged == false)
            {
                for (int a = -1; a <= 1; a++)
                {
                    for (int b = -1; b <= 1; b++)
                    {
                        int x = 0;
                        int y = 0;
                        x = Mathf.Clamp((int)(MoveTarget.x + a), 0, 5);
                        y = Mathf.Clamp((int)(MoveTarget.y + b), 0, 5);

                        if ((GameField.ArrayOfFigures[x, y] == null))
                        {
                            JumpLocations[j] = new Vector2(x, y);
                            j++;
                        }
                    }

                }
            }
            else
            {
                for (int a = -2; a <= 2; a++)
                {
                    for (int b = -2; b <= 2; b++)
                    {
                        int x = 0;
                        int y = 0;
                        x = Mathf.Clamp((int)(MoveTarget.x + a), 0, 5);
                        y = Mathf.Clamp((int)(MoveTarget.y + b), 0, 5);
                        if ((GameField.ArrayOfFigures[x, y] == null))
                        {
                            JumpLocations[j] = new Vector2(x, y);
                            j++;
                        }
                    }

                }
            }





            int Close = 666;
            float Distance = 666;
            for (int c = 0; c < 25; c++)
            {


                if (Vector2.Distance(Coordinates, JumpLocations[c]) < Distance)
                {
                    Distance = Vector2.Distance(Coordinates, JumpLocations[c]);
                    Close = c;

                }

            }

            if (Distance < 100)
            {
                JumpTarget = JumpLocations[Close];
            }
            else
            {
                JumpTarget = new Vector2(666, 666);
            }

        }

    }

    /// <summary>
    /// Fires one projectile at Target with the rolled damage. A destroyed Target compares equal to
    /// null under Unity's object equality, which sends the piece back to ChooseTarget.
    /// </summary>
    public void PerformAttack()
    {
        if(Target != null)
        {
            int AttDamage = Damage;


            bool IsCrit = false;
            // Crit example: Damage 40 with CriticalStrike 3 gives 120. The product is floored.
            if (Random.Range(1, 100) <= CriticalChance)
            {
                AttDamage =Mathf.FloorToInt( Damage * CriticalStrike);
                IsCrit = true;
                print(AttDamage);
            }

            // The shot spawns 0.1 units above the piece and is handed the damage, the target and
            // the crit flag. The damage reaches the target through ChessProjectile, not through
            // this method.
            GameObject Shot = Instantiate(Projectile);
            Shot.transform.position = new Vector3(this.transform.position.x, this.transform.position.y+0.1f, this.transform.position.z);
            Shot.GetComponent<ChessProjectile>().FlyAndDamage(AttDamage, Target, IsCrit);
            // Lifesteal heals at firing time and is floored: 120 damage with Lifesteal 0.25 heals
            // 30. Hp is not capped here; the next regen tick clamps it to MaxHp.
            Hp +=Mathf.FloorToInt( AttDamage * Lifesteal);
            
            
        }
        else
        {
            ChooseTarget();
        }
    }

    /// <summary>
    /// Hops to JumpTarget when both a walking target and a real square exist. One tween moves the
    /// transform over 0.5 s (0.8 s for assassins). A second blendable tween lifts it 0.3 and brings
    /// it back in two yoyo loops of half that time, which gives an arc.
    /// </summary>
    public void PerformMove()
    {
        if(TargetDistanced != null && JumpTarget.x != 666)
        {
            // Offset from the current position to the world position of the target square in
            // FieldDat.Grids.
            Vector3 MoveDistance =FieldDat.Grids[(int)JumpTarget.x, (int)JumpTarget.y].position - this.transform.position;

            if (Class != "Assasin")
            {
                transform.DOBlendableMoveBy(MoveDistance, 0.5f, false);
                transform.DOBlendableMoveBy(new Vector3(0, 0.3f, 0), 0.25f, false).SetLoops(2, LoopType.Yoyo);
            }
            else
            {
                transform.DOBlendableMoveBy(MoveDistance, 0.8f, false);
                transform.DOBlendableMoveBy(new Vector3(0, 0.3f, 0), 0.4f, false).SetLoops(2, LoopType.Yoyo);
            }
            



            // The board grids are updated at once, before the tween ends, so other pieces see the
            // new square on their next search. The old square is cleared first using Coordinates,
            // which is replaced only afterwards; updating Coordinates earlier would leave the old
            // square marked.
            GameField.ArrayOfFigures[(int)Coordinates.x, (int)Coordinates.y] = null;
            GameField.ArrayOfFigures[(int)JumpTarget.x, (int)JumpTarget.y] = this.gameObject;

            if(Enemy==true)
            {
                GameField.RoundEnemy[(int)Coordinates.x, (int)Coordinates.y] = false;
                GameField.RoundEnemy[(int)JumpTarget.x, (int)JumpTarget.y] = true;
            }
            else
            {
                GameField.RoundFriends[(int)Coordinates.x, (int)Coordinates.y] = false;
                GameField.RoundFriends[(int)JumpTarget.x, (int)JumpTarget.y] = true;
            }

            Coordinates = new Vector2((int)JumpTarget.x, (int)JumpTarget.y);

        }


        
    }
    /// <summary>
    /// Applies spell damage with only a block roll. A blocked hit still shows the Block popup.
    /// </summary>
    public void GetMagicDamage(int _Damage)
    {
        int CalcDamage = _Damage;

        if(CheckIfNotBlocked()==false)
        {
            // CheckIfNotBlocked returns false when the block roll succeeds, so a blocked hit is
            // halved here. The division is integer, so 7 becomes 3. Magic damage skips both
            // evasion and armour.
            CalcDamage = Mathf.FloorToInt(CalcDamage  / 2);
        }

        // The health bar is told the final amount before Hp drops. Hp may go below 0, and any
        // value at or below 0 destroys the piece.
        MyHp.HpHit(CalcDamage);
        Hp -= CalcDamage;

        if (Hp <= 0)
        {
            DestroyChess();
        }

    }

    /// <summary>
    /// Applies physical damage in this order: evasion roll, armour reduction, block roll, then the
    /// same Hp update as GetMagicDamage. A miss returns without touching Hp or the health bar.
    /// </summary>
    public void GetDamage(int _Damage)
    {
        if (CheckIfHit() == true)
        {
            // The evasion check runs first: CheckIfHit returns true when the hit lands and false
            // on a miss. PhysResist is a whole-number percent, so 100 damage against 37
            // resist gives 63. The int cast truncates toward zero.
            int CalcDamage =(int)(_Damage * ((100 - PhysResist) / 100));

            if (CheckIfNotBlocked() == false)
            {
                // Block halves the already reduced value, so 63 becomes 31.
                CalcDamage = Mathf.FloorToInt(CalcDamage  / 2);
            }

            MyHp.HpHit(CalcDamage);
            Hp -= CalcDamage;

            if (Hp <= 0)
            {
                DestroyChess();
            }
        }

            
    }

    /// <summary>
    /// Evasion roll on a 1 to 99 scale: Evasion 20 misses on 20 of 99 rolls, and 0 never misses. A
    /// miss spawns the MissBlock popup labelled Miss at the piece.
    /// </summary>
    bool CheckIfHit()
    {
        bool ReturnValue = true;

        if (Random.Range(1, 100) <= Evasion)
        {
            ReturnValue = false;
            GameObject Popup = Instantiate(MissBlock);
            Popup.transform.position = this.transform.position;
            Popup.GetComponent<ShowSomeDamage>().ActivateCrit("Miss", new Color(1f, 1f, 1f), this.transform.position);
        }


        return ReturnValue;
    }

    /// <summary>
    /// Block roll on the same 1 to 99 scale, so BlockChance 65 blocks on 65 of 99 rolls. Returns
    /// false on a block, not true.
    /// </summary>
    bool CheckIfNotBlocked()
    {
        bool ReturnValue = true;

        if (Random.Range(1, 100) <= BlockChance)
        {
            ReturnValue = false;

            GameObject Popup = Instantiate(MissBlock);
            Popup.transform.position = this.transform.position;
            Popup.GetComponent<ShowSomeDamage>().ActivateCrit("Block", new Color(1f, 1f, 1f), this.transform.position);
        }

        return ReturnValue;
    }
    /// <summary>
    /// Looks for this object on all 36 squares. It clears that square's object, side flags and
    /// RoundChess entry, and removes the piece from its side's ten-slot list. Only then does it ask
    /// GameField whether the fight is over, so that check sees the piece gone. The GameObject is
    /// destroyed whether or not it was found on the board.
    /// </summary>
    public void DestroyChess()
    {
        for (int i = 0; i < 6; i++)
        {
            for(int j= 0; j < 6; j++)
            {
                if(GameField.ArrayOfFigures[i,j]==this.gameObject)
                {
                    GameField.ArrayOfFigures[i, j] = null;

                    GameField.RoundChess[i, j] = 666;
                    GameField.RoundEnemy[i, j] = false;
                    GameField.RoundFriends[i, j] =false;
                    if(Enemy == true)
                    {
                        for(int x=0;x<10;x++)
                        {
                            if(GameField.Enemies[x]==this)
                            {
                                GameField.Enemies[x] = null ;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int x = 0; x < 10; x++)
                        {
                            if (GameField.Friends[x] == this)
                            {
                                GameField.Friends[x] = null;
                                break;
                            }
                        }
                    }

                    GameField.CheckIfFightOver();
                }
            }
        }

        
            Destroy(this.gameObject);
    }


    /// <summary>
    /// Synergy flags that UpdateBonuses reads and NullifyBonuses clears. They are hidden from the
    /// Inspector.
    /// </summary>
    [HideInInspector]
    public bool BeastBonus1;
    [HideInInspector]
    public bool BeastBonus2;
    [HideInInspector]
    public bool BeastBonus3;

    [HideInInspector]
    public bool OrcBonus1;
    [HideInInspector]
    public bool OrcBonus2;
    [HideInInspector]
    public bool SatyrBonus1;

    [HideInInspector]
    public bool UndeadBonus1;
    [HideInInspector]
    public bool UndeadBonus2;

    [HideInInspector]
    public bool ElfBonus1;
    [HideInInspector]
    public bool ElfBonus2;
    [HideInInspector]
    public bool ElfBonus3;

    [HideInInspector]
    public bool GoblinBonus1;
    [HideInInspector]
    public bool GoblinBonus2;

    [HideInInspector]
    public bool HumanBonus1;
    [HideInInspector]
    public bool HumanBonus2;

    [HideInInspector]
    public bool NagaBonus1;
    [HideInInspector]
    public bool NagaBonus2;

    [HideInInspector]
    public bool ElementalBonus1;
    [HideInInspector]
    public bool ElementalBonus2;

    [HideInInspector]
    public bool DemonBonus1;
    [HideInInspector]
    public bool DemonBonus2;

    [HideInInspector]
    public bool DragonBonus1;

    [HideInInspector]
    public bool DwarfBonus1;

    [HideInInspector]
    public bool TrollBonus1;
    [HideInInspector]
    public bool TrollBonus2;

    [HideInInspector]
    public bool WarriorBonus1;
    [HideInInspector]
    public bool WarriorBonus2;
    [HideInInspector]
    public bool WarriorBonus3;

    [HideInInspector]
    public bool WarlockBonus1;
    [HideInInspector]
    public bool WarlockBonus2;

    [HideInInspector]
    public bool HunterBonus1;
    [HideInInspector]
    public bool HunterBonus2;

    [HideInInspector]
    public bool MechBonus1;
    [HideInInspector]
    public bool MechBonus2;

    [HideInInspector]
    public bool AssasinBonus1;
    [HideInInspector]
    public bool AssasinBonus2;
    [HideInInspector]
    public bool AssasinBonus3;

    [HideInInspector]
    public bool ShamanBonus1;

    [HideInInspector]
    public bool OgreBonus1;

    [HideInInspector]
    public bool KnightBonus1;
    [HideInInspector]
    public bool KnightBonus2;
    [HideInInspector]
    public bool KnightBonus3;

    [HideInInspector]
    public bool DruidBonus1;
    [HideInInspector]
    public bool DruidBonus2;

    [HideInInspector]
    public bool MageBonus1;
    [HideInInspector]
    public bool MageBonus2;

    [HideInInspector]
    public bool DemonHunterBonus1;
    [HideInInspector]
    public bool DemonHunterBonus2;

    /// <summary>
    /// Gates all combat logic in Update. Start sets it to false.
    /// </summary>
    public bool FightPhaze;
    /// <summary>
    /// Prefab instanced once per attack in PerformAttack. MissBlock is the popup prefab used for
    /// both Miss and Block.
    /// </summary>
    public GameObject Projectile;
    public GameObject MissBlock;

    /// <summary>
    /// Returns each live stat to its base and each secondary stat to neutral: no evasion, regen,
    /// lifesteal, block, crit chance or initiative delay, and a crit multiplier of 1. Must run
    /// before UpdateBonuses, which adds to HpRegen and InitiativeDelay with += and writes evasion,
    /// crit, block and lifesteal only when a flag is on; without the reset those values would carry
    /// over. Hp and the timers are left alone.
    /// </summary>
    public void NullifyBonuses()
    {
        BeastBonus1 = false;
        BeastBonus2 = false;
        BeastBonus3 = false;

        SatyrBonus1 = false;

        OrcBonus1 = false;
        OrcBonus2 = false;

        UndeadBonus1 = false;
        UndeadBonus2 = false;

        ElfBonus1 = false;
        ElfBonus2 = false;
        ElfBonus3 = false;

        GoblinBonus1 = false;
        GoblinBonus2 = false;

        HumanBonus1 = false;
        HumanBonus2 = false;

        NagaBonus1 = false;
        NagaBonus2 = false;

        ElementalBonus1 = false;
        ElementalBonus2 = false;

        DemonBonus1 = false;
        DemonBonus2 = false;

        DwarfBonus1 = false;

        TrollBonus1 = false;
        TrollBonus2 = false;

        WarriorBonus1 = false;
        WarriorBonus2 = false;
        WarriorBonus3 = false;

        WarlockBonus1 = false;
        WarlockBonus2 = false;

        HunterBonus1 = false;
        HunterBonus2 = false;

        MechBonus1 = false;
        MechBonus2 = false;

        AssasinBonus1 = false;
        AssasinBonus2 = false;
        AssasinBonus3 = false;

        ShamanBonus1 = false;

        KnightBonus1 = false;
        KnightBonus2 = false;
        KnightBonus3 = false;

        DruidBonus1 = false;
        DruidBonus2 = false;

        MageBonus1 = false;
        MageBonus2 = false;

        DemonHunterBonus1 = false;
        DemonHunterBonus2 = false;

        DragonBonus1 = false;

        OgreBonus1 = false;

        Damage = Base_Damage;
        Armor = Base_Armor;
        AttackTime = Base_AttackTime;
        MaxHp = Base_MaxHp;

        Evasion = 0;
        HpRegen = 0;
        Lifesteal = 0f;
        BlockChance = 0;
        CriticalChance = 0;
        CriticalStrike = 1;
        InitiativeDelay = 0;
    }


    /// <summary>
    /// Builds the live stats from the Base_ values and the flags. The checks run in a fixed order,
    /// and within a tiered family each later check assigns over the earlier one, so the highest set
    /// tier wins. Goblin, mech, naga and mage regen and the human penalty add up instead. Ends by
    /// refilling Hp and resetting the start timers.
    /// </summary>
    public void UpdateBonuses()
    {
        int HunterDamageBonus =0;
        int BeastDamageBonus = 0;
        int DemonDamageBonus = 0;

        

        int ArmorBonus = 0;
        int HumanDamageBonus = 0;


        if(BeastBonus1 ==true)
        {
            // Example: Base_Damage 50 gives 7, 15 or 22 (45% of 50 is 22.5, floored).
            BeastDamageBonus = Mathf.FloorToInt(Base_Damage * 0.15f);
        }

        if (BeastBonus2 == true)
        {
            BeastDamageBonus = Mathf.FloorToInt(Base_Damage * 0.30f);
        }

        if (BeastBonus3 == true)
        {
            BeastDamageBonus = Mathf.FloorToInt(Base_Damage * 0.45f);
        }

        // Warrior armour is assigned before the goblin and undead terms add to ArmorBonus. Moving
        // these checks after those terms would wipe them.
        if(WarriorBonus1 ==true && Class == "Warrior")
        {
            ArmorBonus = 5;
        }

        if (WarriorBonus2 == true && Class == "Warrior")
        {
            ArmorBonus = 12;
        }


        if (WarriorBonus3 == true && Class == "Warrior")
        {
            ArmorBonus = 20;
        }

        // The first troll flag speeds up trolls only; the second applies to any race. Both cut
        // attack time to 70%, so 1.0 s becomes 0.7 s, and they do not stack.
        if(TrollBonus1==true&& Race== "Troll")
        {
            AttackTime = Base_AttackTime * 0.7f;
        }

        if (TrollBonus2 == true)
        {
            AttackTime = Base_AttackTime * 0.7f;
        }

        // Example: Base_MaxHp 1000 becomes 1100 for an ogre, or 1200 and 1450 for an orc at the
        // two tiers.
        if(OgreBonus1 == true && Race == "Ogre")
        {
            MaxHp =Mathf.FloorToInt( Base_MaxHp * 1.1f);
        }

        if (OrcBonus1 == true && Race == "Orc")
        {
            MaxHp = Base_MaxHp +200;
        }

        if (OrcBonus2 == true && Race == "Orc")
        {
            MaxHp = Base_MaxHp + 450;
        }


        // Goblin armour and regen add across tiers, so both flags give +15 armour and +20 regen.
        if (GoblinBonus1 == true && Race == "Goblin")
        {
            ArmorBonus += 3;
            HpRegen += 8;
        }


        if (GoblinBonus2 == true && Race == "Goblin")
        {
            ArmorBonus += 12;
            HpRegen += 12;
        }

        // Ranged pieces with the shaman flag get 1 s of delay, which the ranged +0.1 at the end
        // raises to 1.1 s.
        if (ShamanBonus1 == true && Ranged ==true)
        {
            InitiativeDelay = 1;
        }

        // Undead flags apply to every piece regardless of race and subtract from armour; both
        // together give -13.
        if(UndeadBonus1== true)
        {
            ArmorBonus -= 5;
        }


        if (UndeadBonus2 == true)
        {
            ArmorBonus -= 8;
        }

        // Human flags lower damage and add together: Base_Damage 50 loses 5, 10, or 15 with both
        // flags set.
        if(HumanBonus1==true)
        {
            HumanDamageBonus -=Mathf.FloorToInt(Base_Damage*  0.1f);
        }

        if (HumanBonus2 == true)
        {
            HumanDamageBonus -= Mathf.FloorToInt(Base_Damage * 0.2f);
        }


        // Flat hunter damage of +25 or +60.
        if (HunterBonus1==true && Class == "Hunter")
        {
            HunterDamageBonus = 25;
        }

        if(HunterBonus2==true&& Class == "Hunter")
        {
            HunterDamageBonus = 60;
        }

        // Evasion of 20, 40 or 60 for elves.
        if (ElfBonus1 == true && Race == "Elf" )
        {
            Evasion = 20;
        }

        if (ElfBonus2 == true && Race == "Elf")
        {
            Evasion = 40;
        }

        if (ElfBonus3 == true && Race == "Elf")
        {
            Evasion = 60;
        }


        // Demons get half of base damage as a bonus. DemonBonus2 or DemonHunterBonus2 zeroes it,
        // but DemonHunterBonus1 runs last and restores it, so it wins over both zeroing checks.
        if(DemonBonus1==true && Race == "Demon")
        {
            DemonDamageBonus =  Mathf.FloorToInt (Base_Damage * 0.5f);
        }

        if(DemonBonus2==true)
        {
            DemonDamageBonus = 0;
        }

        // Warlock lifesteal applies to any piece: 10% or 25% of each attack's damage.
        if(WarlockBonus1 == true)
        {
            Lifesteal = 0.1f;
        }

        if (WarlockBonus2 == true)
        {
            Lifesteal = 0.25f;
        }
        
        if(MechBonus1==true && Class == "Mech")
        {
            HpRegen += 10;
        }

        if (MechBonus2 == true && Class == "Mech")
        {
            HpRegen += 20;
        }

        // Naga regen applies to every piece and adds up, so both flags give +16.
        if (NagaBonus1 == true )
        {
            HpRegen += 4;
        }

        if (NagaBonus2 == true )
        {
            HpRegen += 12;
        }


        // Each mage flag subtracts 1.5% of MaxHp from regen, floored, and MaxHp here already
        // includes any ogre or orc bonus. MaxHp 1000 gives -15 per flag, or -30 per second with
        // both.
        if(MageBonus1==true)
        {
            HpRegen -=  Mathf.FloorToInt(MaxHp*0.015f);
        }

        if (MageBonus2 == true )
        {
            HpRegen -= Mathf.FloorToInt(MaxHp * 0.015f);
        }

        if(DemonHunterBonus2==true && Race == "Demon")
        {
            DemonDamageBonus = 0;
        }

        if (DemonHunterBonus1 == true && Race == "Demon")
        {
            DemonDamageBonus = Mathf.FloorToInt(Base_Damage * 0.5f);
        }


        // Assassin crits: a 15, 20 or 25 percent chance with multipliers of 2, 3 or 4.
        if(AssasinBonus1==true && Class=="Assasin")
        {
            CriticalChance = 15;
            CriticalStrike = 2;
        }

        if (AssasinBonus2 == true && Class == "Assasin")
        {
            CriticalChance = 20;
            CriticalStrike = 3;
        }

        if (AssasinBonus3 == true && Class == "Assasin")
        {
            CriticalChance = 25;
            CriticalStrike = 4;
        }

        // Knight block chance of 25, 45 or 65 percent.
        if(KnightBonus1==true && Class == "Knight")
        {
            BlockChance = 25;
        }

        if (KnightBonus2 == true && Class == "Knight")
        {
            BlockChance = 45;
        }

        if (KnightBonus3 == true && Class == "Knight")
        {
             BlockChance = 65;
        }

        // Class and range add start delay on top of any shaman delay: 0.2 s for assassins and 0.1
        // s for ranged pieces.
        if(Class=="Assasin")
        {
            InitiativeDelay += 0.2f;
        }


        if(Ranged ==true)
        {
            InitiativeDelay += 0.1f;
        }

        // Armour may end up negative from the undead terms. Hp is refilled to the new MaxHp, so
        // calling this mid-fight also heals fully. Example damage: Base_Damage 50 with beast tier
        // 1 (7), human tier 1 (-5) and hunter tier 1 (25) gives 77.
        Armor = Base_Armor + ArmorBonus;
        TimerToAttack = AttackTime + InitiativeDelay;
        // The first hop comes after 0.3 to 0.5 s plus the delay.
        TimerToAction = 0.3f + Random.Range(0.0f, 0.2f) + InitiativeDelay;
        Hp = MaxHp;
        Damage = Base_Damage + HunterDamageBonus + BeastDamageBonus+ DemonDamageBonus+ HumanDamageBonus;

    }
}
