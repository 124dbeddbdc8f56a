/*
 * Resolves the piece's Name to its row in ChessData, then sets its sprite and a sell price of cost
 * times tier; for example, cost 3 at tier 2 gives 6.
 */
using UnityEngine;

public class ChessBase : MonoBehaviour
{

    public string Name;
    public int Index;
    public ChessData Data;
    public SpriteRenderer HeroSprite;
    public int SellCost;

    public int Tier;
    public bool Enemy;
    // Use this for initialization
    void Start()
    {
        
        

    } 
    public void FormChess()
    {
        // The scan stops at the first match. If no name matches, Index keeps its prior value (0 on
        // a new piece).
        for (int i=0; i < Data.Name.Length; i++)
        {
            if (Name == Data.Name[i])
            {
                Index = i;
                break;
            }
        }

        HeroSprite.sprite = Data.Sprite[Index];

        SellCost = Data.Cost[Index] * Tier;
       
    }

	
}
