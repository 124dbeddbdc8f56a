/*
 * Shop button for one weapon slot: pressing shrinks it to 95%, and releasing restores its size and
 * then either equips the slot if it is owned or asks the menu to buy it at Cost. FormBtn refreshes
 * its look and IsReady from PlayerPrefs strings keyed by Index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class BuyWeapon : MonoBehaviour
{
    private float OriginalScale;
    public int Cost;
    public bool IsReady;
    public int Index;
    public MenuData Menu;
    public RectTransform CostWrapper;

    public TextMeshProUGUI Equipped;

    // Start is called before the first frame update
    void Start()
    {
        OriginalScale = GetComponent<RectTransform>().localScale.x;
    }

    public void DownState()
    {
        transform.localScale = new Vector3(OriginalScale * 0.95f, OriginalScale * 0.95f, 1f);
    }

    public void UpState()
    {
        transform.localScale = new Vector3(OriginalScale * 1f, OriginalScale * 1f, 1f);
        if(IsReady)
        {
            Menu.Equip(Index);
        }
        else
        {
            Menu.TryToBuy(Index, Cost);
        }
        
    }

    public void FormBtn()
    {
        // Only the exact string "true" counts as set.
        if(PlayerPrefs.GetString("Equipped" + Index.ToString()) == "true")
        {
            Equipped.color = new Color(0.43f, 1f, 0.5f, 1f);
        }
        else
        {
            Equipped.color = new Color(1f, 1f, 1f, 0.4f);
        }

        if(PlayerPrefs.GetString("IsReady" + (Index.ToString())) == "true")
        {
            // An owned weapon moves its cost display off-screen and shows the equipped label; an
            // unowned one does the reverse.
            CostWrapper.anchoredPosition = new Vector2(0f, 9999f);
            Equipped.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -75f);
            // The IsReady value set here decides which branch UpState takes.
            IsReady = true;
        }
        else
        {
            Equipped.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 9999f);
            CostWrapper.anchoredPosition = new Vector2(26f, -74f);
            IsReady = false;
        }    
    }
}
