/*
 * When the scene starts, hides the first six weapon objects, then shows only the first one whose
 * PlayerPrefs key "Equipped" plus its index holds "true".
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EquipmentInGame : MonoBehaviour
{
    public GameObject[] Weapons;
    
    void Start()
    {
        // Weapons must have at least six entries, or these loops throw.
        for (int i = 0; i < 6; i++)
        {
            Weapons[i].SetActive(false);
        }

        for (int i = 0; i < 6; i++)
        {
            if (PlayerPrefs.GetString("Equipped" + i) == "true")
            {
                Weapons[i].SetActive(true);
                // The break stops at the first match, so at most one weapon is shown.
                break;
            }
        }
    }
    
    void Update()
    {
        
    }
}
