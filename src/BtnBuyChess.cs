/*
 * A buy button: pressing shrinks its parent to 85% scale, and releasing restores it and, when the
 * field has an empty slot and CheckGold passes, buys the piece at BtnIndex.
 */
using UnityEngine;
using UnityEngine.UI;


public class BtnBuyChess : MonoBehaviour
{
    private float StartScale;
    public ChessGameplay Gameplay;
    public MainPopVidget MainPop;
    public int BtnIndex;

    void Start()
    {
        // Base scale is read once, and both press states multiply it instead of the current scale,
        // so repeated presses don't compound.
        StartScale = transform.parent.GetComponent<RectTransform>().localScale.x;
    }

   public void DownState()
   {
        transform.parent.GetComponent<RectTransform>().localScale = new Vector3(StartScale * 0.85f, StartScale * 0.85f ,1);
   }

   public void UpState()
   {
         transform.parent.GetComponent<RectTransform>().localScale = new Vector3(StartScale * 1f, StartScale * 1f ,1);

        if(Gameplay.Field.CheckEmptySlots() == true && Gameplay.CheckGold(BtnIndex))
        {
            Gameplay.MinusGold(BtnIndex);
            Gameplay.GetComponent<FieldData>().CreateChessByIndex(Gameplay.ChessPack[BtnIndex]);
            // The pool entry is keyed by the piece value from ChessPack, not by the button index.
            Gameplay.ChessPool[Gameplay.ChessPack[BtnIndex]]--;
            Gameplay.EnabledSlots[BtnIndex] = false;
            MainPop.FormVidget();
        }
   }
}
