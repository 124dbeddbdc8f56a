/*
 * Spawns a friendly or enemy piece for tier 1, 2 or 3 from the matching prefab, pairs it with a
 * new health bar, and wires both into the scene. The bar's OpeningCrate receives the piece's
 * transform as Target plus the canvas, and the piece's ChessLogic keeps the bar as MyHp, so each
 * holds a reference to the other. The piece then gets its name, its tier, the ChessData on this
 * GameObject, the field and the projectile prefab. FormChess runs last to look up its sprite and
 * sell cost. Enemy spawns follow the same steps with the enemy prefabs and also set Enemy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChessCreator : MonoBehaviour
{
    /// <summary>
    /// Friendly prefabs by tier; each must carry ChessBase and ChessLogic, because CreateChess
    /// reads both with GetComponent.
    /// </summary>
    public GameObject Tier1;
    public GameObject Tier2;
    public GameObject Tier3;

    public GameObject EnemyTier1;
    public GameObject EnemyTier2;
    public GameObject EnemyTier3;

    /// <summary>
    /// Bar prefabs need OpeningCrate and a RectTransform; friendly and enemy pieces get different
    /// bar prefabs.
    /// </summary>
    public GameObject FriendlyHp;
    public GameObject EnemyHp;

    public Transform ChessWrapper;
    public Transform HpWrapper;
    public RectTransform Canv;
    public GamplayField GameField;
    /// <summary>
    /// The projectile prefab is handed to every spawned piece's ChessLogic; this script never
    /// instantiates it.
    /// </summary>
    public GameObject Projectile;



    // Use this for initialization
    void Start()
    {
        
    }
    /// <summary>
    /// Returns null for any tier other than 1, 2 or 3, because no branch matches and nothing is
    /// instantiated.
    /// </summary>
    public GameObject CreateChess(string _Name,int _Tier,Vector3 _Location)
    {
        GameObject Chess = null;
        GameObject HpBar = null;
		if (_Tier == 1)
        {


            Chess = Instantiate(Tier1);
			HpBar = Instantiate(FriendlyHp);

                HpBar.GetComponent<OpeningCrate>().Target = Chess.transform;
                Chess.GetComponent<ChessLogic>().MyHp = HpBar.GetComponent<OpeningCrate>();
      
                // Assigning transform.parent keeps the bar's world position; the fixed 100 by 13
                // local scale and zero local rotation then size and orient it under HpWrapper.
                HpBar.transform.parent = HpWrapper;
                HpBar.GetComponent<RectTransform>().localScale = new Vector3(100, 13, 1);
                HpBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                HpBar.GetComponent<OpeningCrate>().canvas = Canv;
             
				
         
			// transform.parent keeps world position, so the piece stays at _Location after it is
			// moved under ChessWrapper.
			Chess.transform.position = _Location;
            Chess.GetComponent<ChessBase>().Name = _Name;
            // ChessData is taken from this creator's own GameObject, so that component must sit on
            // the same object.
            Chess.GetComponent<ChessBase>().Data = GetComponent<ChessData>();
            Chess.transform.parent = ChessWrapper;
            Chess.GetComponent<ChessBase>().Tier = _Tier;
            Chess.GetComponent<ChessLogic>().GameField = GameField;
            Chess.GetComponent<ChessLogic>().Projectile = Projectile;
            // FormChess reads Name, Data and Tier, so it must follow those assignments.
            Chess.GetComponent<ChessBase>().FormChess();
        }
        // Same steps as tier 1 with the Tier2 prefab; the three branches differ only in the prefab
        // they instantiate.
        if (_Tier == 2)
        {


            Chess = Instantiate(Tier2);
            HpBar = Instantiate(FriendlyHp);

                HpBar.GetComponent<OpeningCrate>().Target = Chess.transform;
                Chess.GetComponent<ChessLogic>().MyHp = HpBar.GetComponent<OpeningCrate>();
              

                HpBar.transform.parent = HpWrapper;
                HpBar.GetComponent<RectTransform>().localScale = new Vector3(100, 13, 1);
                HpBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                HpBar.GetComponent<OpeningCrate>().canvas = Canv;
             
            Chess.transform.position = _Location;
            Chess.GetComponent<ChessBase>().Name = _Name;
            Chess.GetComponent<ChessBase>().Data = GetComponent<ChessData>();
            Chess.transform.parent = ChessWrapper;
            Chess.GetComponent<ChessBase>().Tier = _Tier;
            Chess.GetComponent<ChessLogic>().GameField = GameField;
            Chess.GetComponent<ChessLogic>().Projectile = Projectile;
            Chess.GetComponent<ChessBase>().FormChess();
        }
        if (_Tier == 3)
        {


            Chess = Instantiate(Tier3);
            HpBar = Instantiate(FriendlyHp);

                HpBar.GetComponent<OpeningCrate>().Target = Chess.transform;
                Chess.GetComponent<ChessLogic>().MyHp = HpBar.GetComponent<OpeningCrate>();
              

                HpBar.transform.parent = HpWrapper;
                HpBar.GetComponent<RectTransform>().localScale = new Vector3(100, 13, 1);
                HpBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                HpBar.GetComponent<OpeningCrate>().canvas = Canv;
              
            Chess.transform.position = _Location;
            Chess.GetComponent<ChessBase>().Name = _Name;
            Chess.GetComponent<ChessBase>().Data = GetComponent<ChessData>();
            Chess.transform.parent = ChessWrapper;
            Chess.GetComponent<ChessBase>().Tier = _Tier;
            Chess.GetComponent<ChessLogic>().GameField = GameField;
            Chess.GetComponent<ChessLogic>().Projectile = Projectile;
            Chess.GetComponent<ChessBase>().FormChess();
        }
        return Chess;
    }

    /// <summary>
    /// Mirrors CreateChess with the enemy prefabs and the EnemyHp bar, and likewise returns null
    /// for an unknown tier.
    /// </summary>
    public GameObject CreateEnemy(string _Name, int _Tier, Vector3 _Location)
    {
        GameObject Chess = null;
        GameObject HpBar = null;
        if (_Tier == 1)
        {
           
            Chess = Instantiate(EnemyTier1);
            HpBar = Instantiate(EnemyHp);
                HpBar.GetComponent<OpeningCrate>().Target = Chess.transform;
                Chess.GetComponent<ChessLogic>().MyHp = HpBar.GetComponent<OpeningCrate>();
                HpBar.transform.parent = HpWrapper;
            HpBar.GetComponent<RectTransform>().localScale = new Vector3(100, 13, 1);
            HpBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            HpBar.GetComponent<OpeningCrate>().canvas = Canv;
            Chess.transform.position = _Location;
            Chess.GetComponent<ChessBase>().Name = _Name;
            Chess.GetComponent<ChessBase>().Data = GetComponent<ChessData>();
            Chess.transform.parent = ChessWrapper;
            Chess.GetComponent<ChessBase>().Tier = _Tier;
            Chess.GetComponent<ChessLogic>().GameField = GameField;
            Chess.GetComponent<ChessLogic>().Projectile = Projectile;
            Chess.GetComponent<ChessBase>().FormChess();
            // Enemy is set after FormChess, which does not read it; this flag is the only
            // ChessBase field that differs for enemy pieces.
            Chess.GetComponent<ChessBase>().Enemy = true;
        }
        if (_Tier == 2)
        {


            Chess = Instantiate(EnemyTier2);
            HpBar = Instantiate(EnemyHp);
                HpBar.GetComponent<OpeningCrate>().Target = Chess.transform;
                Chess.GetComponent<ChessLogic>().MyHp = HpBar.GetComponent<OpeningCrate>();
            // Here the position is set before the bar is parented; neither object depends on the
            // other's transform, so this order has no effect.
            Chess.transform.position = _Location;
            HpBar.transform.parent = HpWrapper;
            HpBar.GetComponent<RectTransform>().localScale = new Vector3(100, 13, 1);
            HpBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            HpBar.GetComponent<OpeningCrate>().canvas = Canv;
            Chess.GetComponent<ChessBase>().Name = _Name;
            Chess.GetComponent<ChessBase>().Data = GetComponent<ChessData>();
            Chess.transform.parent = ChessWrapper;
            Chess.GetComponent<ChessBase>().Tier = _Tier;
            Chess.GetComponent<ChessLogic>().GameField = GameField;
            Chess.GetComponent<ChessLogic>().Projectile = Projectile;
            Chess.GetComponent<ChessBase>().FormChess();
            Chess.GetComponent<ChessBase>().Enemy = true;
        }
        if (_Tier == 3)
        {


            Chess = Instantiate(EnemyTier3);
            HpBar = Instantiate(EnemyHp);
                HpBar.GetComponent<OpeningCrate>().Target = Chess.transform;
                Chess.GetComponent<ChessLogic>().MyHp = HpBar.GetComponent<OpeningCrate>();
           
                HpBar.transform.parent = HpWrapper;
            HpBar.GetComponent<RectTransform>().localScale = new Vector3(100, 13, 1);
            HpBar.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            HpBar.GetComponent<OpeningCrate>().canvas = Canv;
            Chess.transform.position = _Location;
            Chess.GetComponent<ChessBase>().Name = _Name;
            Chess.GetComponent<ChessBase>().Data = GetComponent<ChessData>();
            Chess.transform.parent = ChessWrapper;
            Chess.GetComponent<ChessBase>().Tier = _Tier;
            Chess.GetComponent<ChessLogic>().GameField = GameField;
            Chess.GetComponent<ChessLogic>().Projectile = Projectile;
            Chess.GetComponent<ChessBase>().FormChess();
            Chess.GetComponent<ChessBase>().Enemy = true;
        }
        return Chess;
    }
}
