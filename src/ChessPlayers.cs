/*
 * Builds a table of five players stored as parallel arrays, where index i in every array describes
 * player i. Start first allocates each array with five zeroed slots, then fills them with random
 * stats and fixed locations. The fill step writes by index into the arrays the allocation step
 * just created, so the two calls must stay in that order.
 */
using UnityEngine;

public class ChessPlayers : MonoBehaviour
{
    /// <summary>
    /// Every public array is indexed by player number 0–4, and entries at the same index across all
    /// arrays belong to one player.
    /// </summary>
    public string[] Names;
    public int[] Hp;
    public int[] Exp;
    public int[] Lvl;
    public int[] Gold;
    /// <summary>
    /// Figure, Tier and Location each come as ten numbered arrays, and FillPlayers gives each of
    /// them one value per player.
    /// </summary>
    public int[] Figure1;
    public int[] Figure2;
    public int[] Figure3;
    public int[] Figure4;
    public int[] Figure5;
    public int[] Figure6;
    public int[] Figure7;
    public int[] Figure8;
    public int[] Figure9;
    public int[] Figure10;
    public int[] Tier1;
    public int[] Tier2;
    public int[] Tier3;
    public int[] Tier4;
    public int[] Tier5;
    public int[] Tier6;
    public int[] Tier7;
    public int[] Tier8;
    public int[] Tier9;
    public int[] Tier10;
    public int[] Location1;
    public int[] Location2;
    public int[] Location3;
    public int[] Location4;
    public int[] Location5;
    public int[] Location6;
    public int[] Location7;
    public int[] Location8;
    public int[] Location9;
    public int[] Location10;
    
    void Start()
    {
        // Allocation must come first, because FillPlayers writes indexes 0–4 into these arrays and
        // would fail on missing or shorter ones.
        CreatePlayers();
        FillPlayers();
    }

    private void CreatePlayers()
    {
        // Each array is replaced with a new length-5 array, so any values set in the Inspector are
        // discarded; Names entries start as null until FillPlayers runs.
        Names = new string[5];
        Hp = new[] {0, 0, 0, 0, 0};
        Exp = new[] {0, 0, 0, 0, 0};
        Lvl = new[] {0, 0, 0, 0, 0};
        Gold = new[] {0, 0, 0, 0, 0};
        Figure1 = new[] {0, 0, 0, 0, 0};
        Figure2 = new[] {0, 0, 0, 0, 0};
        Figure3 = new[] {0, 0, 0, 0, 0};
        Figure4 = new[] {0, 0, 0, 0, 0};
        Figure5 = new[] {0, 0, 0, 0, 0};
        Figure6 = new[] {0, 0, 0, 0, 0};
        Figure7 = new[] {0, 0, 0, 0, 0};
        Figure8 = new[] {0, 0, 0, 0, 0};
        Figure9 = new[] {0, 0, 0, 0, 0};
        Figure10 = new[] {0, 0, 0, 0, 0};
        Tier1 = new[] {0, 0, 0, 0, 0};
        Tier2 = new[] {0, 0, 0, 0, 0};
        Tier3 = new[] {0, 0, 0, 0, 0};
        Tier4 = new[] {0, 0, 0, 0, 0};
        Tier5 = new[] {0, 0, 0, 0, 0};
        Tier6 = new[] {0, 0, 0, 0, 0};
        Tier7 = new[] {0, 0, 0, 0, 0};
        Tier8 = new[] {0, 0, 0, 0, 0};
        Tier9 = new[] {0, 0, 0, 0, 0};
        Tier10 = new[] {0, 0, 0, 0, 0};
        Location1 = new[] {0, 0, 0, 0, 0};
        Location2 = new[] {0, 0, 0, 0, 0};
        Location3 = new[] {0, 0, 0, 0, 0};
        Location4 = new[] {0, 0, 0, 0, 0};
        Location5 = new[] {0, 0, 0, 0, 0};
        Location6 = new[] {0, 0, 0, 0, 0};
        Location7 = new[] {0, 0, 0, 0, 0};
        Location8 = new[] {0, 0, 0, 0, 0};
        Location9 = new[] {0, 0, 0, 0, 0};
        Location10 = new [] {0, 0, 0, 0, 0 };
    }

    private void FillPlayers()
    {
        // The bound of 5 is written out here and must match the array lengths chosen in
        // CreatePlayers.
        for (int i = 0; i < 5; i++)
        {
            // The index is appended as text, so for example i = 3 gives "Player223".
            Names[i] = "Player22" + i;
            // The integer overload of Random.Range excludes its maximum, so Hp, Exp and Gold fall
            // in 1–99.
            Hp[i] = UnityEngine.Random.Range(1, 100);
            Exp[i] = UnityEngine.Random.Range(1, 100);
            Lvl[i] = UnityEngine.Random.Range(1, 10);
            Gold[i] = UnityEngine.Random.Range(1, 100);
            // Figure values fall in 1–9, and so does Lvl above, because the upper bound of 10 is
            // excluded.
            Figure1[i] = UnityEngine.Random.Range(1, 10);
            Figure2[i] = UnityEngine.Random.Range(1, 10);
            Figure3[i] = UnityEngine.Random.Range(1, 10);
            Figure4[i] = UnityEngine.Random.Range(1, 10);
            Figure5[i] = UnityEngine.Random.Range(1, 10);
            Figure6[i] = UnityEngine.Random.Range(1, 10);
            Figure7[i] = UnityEngine.Random.Range(1, 10);
            Figure8[i] = UnityEngine.Random.Range(1, 10);
            Figure9[i] = UnityEngine.Random.Range(1, 10);
            Figure10[i] = UnityEngine.Random.Range(1, 10);
            // Tier values are 0, 1 or 2.
            Tier1[i] = UnityEngine.Random.Range(0, 3);
            Tier2[i] = UnityEngine.Random.Range(0, 3);
            Tier3[i] = UnityEngine.Random.Range(0, 3);
            Tier4[i] = UnityEngine.Random.Range(0, 3);
            Tier5[i] = UnityEngine.Random.Range(0, 3);
            Tier6[i] = UnityEngine.Random.Range(0, 3);
            Tier7[i] = UnityEngine.Random.Range(0, 3);
            Tier8[i] = UnityEngine.Random.Range(0, 3);
            Tier9[i] = UnityEngine.Random.Range(0, 3);
            Tier10[i] = UnityEngine.Random.Range(0, 3);
            // Locations are not random: LocationN is N for every player, so all five players get
            // the same layout from 1 to 10.
            Location1[i] = 1;
            Location2[i] = 2;
            Location3[i] = 3;
            Location4[i] = 4;
            Location5[i] = 5;
            Location6[i] = 6;
            Location7[i] = 7;
            Location8[i] = 8;
            Location9[i] = 9;
            Location10[i] = 10;
        }
    }
}
