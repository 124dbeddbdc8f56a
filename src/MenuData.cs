using UnityEngine;
using TMPro;

/// <summary>
/// Menu state: the sweets kept in PlayerPrefs, buying weapons with them and equipping one.
/// </summary>
public class MenuData : MonoBehaviour
{
    public TextMeshProUGUI T_Sweets;
    public BuyWeapon[] Weapons;

    void Start()
    {
        ChangeSweets(0);
        FormButtons();
    }

    public void ChangeSweets(int Amount)
    {
        PlayerPrefs.SetInt("Sweets", PlayerPrefs.GetInt("Sweets") + Amount);
        T_Sweets.text = PlayerPrefs.GetInt("Sweets").ToString();
    }

    /// <summary>
    /// With too few sweets nothing changes.
    /// </summary>
    public void TryToBuy(int Index, int Cost)
    {
        if (PlayerPrefs.GetInt("Sweets") >= Cost)
        {
            ChangeSweets(-Cost);
            PlayerPrefs.SetString("IsReady" + Index, "true");
        }
        FormButtons();
    }

    public void Equip(int Index)
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            PlayerPrefs.SetString("Equipped" + i, i == Index ? "true" : "false");
        }
        FormButtons();
    }

    void FormButtons()
    {
        foreach (BuyWeapon Weapon in Weapons)
        {
            Weapon.FormBtn();
        }
    }
}
