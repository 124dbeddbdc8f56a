using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// The "Round N" banner shown when a round begins.
/// </summary>
public class ShowBegins : MonoBehaviour
{
    public ChessRounds Rounds;
    public TextMeshProUGUI Text;

    public void BeginningOfRound()
    {
        Text.text = "Round " + Rounds.CurrentRound;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        // A scale tween to the current scale serves as a 1.5-second delay before the banner hides.
        transform.DOScale(transform.localScale, 1.5f).OnComplete(Hide);
    }

    void Hide()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 9999f);
    }
}
