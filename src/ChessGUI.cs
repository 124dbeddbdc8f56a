using UnityEngine;

/// <summary>
/// Screen windows of the game scene: the piece info window, the controls panel and the end
/// windows. Off-screen means anchored at 9999.
/// </summary>
public class ChessGUI : MonoBehaviour
{
    public bool AllowControls;
    public ChessPopVidget ChessPop;
    public RectTransform Controls;
    public RectTransform Winner;
    public RectTransform Looser;

    public void OpenChess(ChessLogic Logic)
    {
        ChessPop.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        ChessPop.FormVidget(Logic);
    }

    public void CloseAll()
    {
        ChessPop.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 9999f);
    }

    public void HideControls()
    {
        Controls.anchoredPosition = new Vector2(0f, 9999f);
    }

    public void ShowWinner()
    {
        Winner.anchoredPosition = new Vector2(0f, 0f);
    }

    public void ShowLooser()
    {
        Looser.anchoredPosition = new Vector2(0f, 0f);
    }
}
