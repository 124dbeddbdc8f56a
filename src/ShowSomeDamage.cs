using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// A floating text over the board ("Miss", "Block", a crit's damage) that rises and goes away.
/// </summary>
public class ShowSomeDamage : MonoBehaviour
{
    public TextMeshProUGUI Text;

    public void ActivateCrit(string Value, Color TextColor, Vector3 Position)
    {
        Text.text = Value;
        Text.color = TextColor;
        transform.position = Position;
        transform.DOBlendableMoveBy(new Vector3(0f, 0.5f, 0f), 0.8f).OnComplete(Finish);
    }

    void Finish()
    {
        Destroy(gameObject);
    }
}
