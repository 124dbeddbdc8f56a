/*
 * Button that shrinks to 85% on press and, on release, restores size and spends 5 gold for 4
 * experience if affordable.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddExp : MonoBehaviour
{
    private float StartScale;
    public ChessGameplay Gameplay;

    void Start()
    {
        StartScale = transform.localScale.y;
    }

    public void DownState()
    {
        // Negative x keeps the graphic mirrored while scaled.
        GetComponent<RectTransform>().localScale = new Vector3(-StartScale * 0.85f, StartScale * 0.85f, 1f);
    }

    public void UpState()
    {
        GetComponent<RectTransform>().localScale = new Vector3(-StartScale * 1f, StartScale * 1f, 1f);

        if (Gameplay.Gold >= 5)
        {
            Gameplay.Gold -= 5;
            Gameplay.AddExp(4);
        }
    }
}
