using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The shop: five slots showing the pack's units; a bought slot is hidden until the next pack.
/// </summary>
public class MainPopVidget : MonoBehaviour
{
    public ChessGameplay Gameplay;
    public ChessData Data;
    public GameObject[] Slots;
    public TextMeshProUGUI[] Names;
    public TextMeshProUGUI[] Costs;
    public Image[] Portraits;

    public void FormVidget()
    {
        for (int i = 0; i < 5; i++)
        {
            Slots[i].SetActive(Gameplay.EnabledSlots[i]);
            Names[i].text = Data.Name[Gameplay.ChessPack[i]];
            Costs[i].text = Data.Cost[Gameplay.ChessPack[i]].ToString() + " $";
            Portraits[i].sprite = Data.Sprite[Gameplay.ChessPack[i]];
        }
    }
}
