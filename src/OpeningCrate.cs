using UnityEngine;
using TMPro;

/// <summary>
/// A piece's health bar on the UI canvas: follows its piece, fills by the share of Hp left and
/// shows the last hit. It goes away with its piece.
/// </summary>
public class OpeningCrate : MonoBehaviour
{
    public Transform Target;
    public RectTransform canvas;
    public float prograess = 1f;
    public int MaxHp;
    public RectTransform Fill;
    public TextMeshProUGUI DamageText;

    void Update()
    {
        if (Target == null)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 Screen = Camera.main.WorldToScreenPoint(Target.position);
        GetComponent<RectTransform>().anchoredPosition = new Vector2(Screen.x / canvas.localScale.x, Screen.y / canvas.localScale.x);
        Fill.localScale = new Vector3(prograess, 1f, 1f);
    }

    public void HpHit(int Damage)
    {
        DamageText.text = "-" + Damage.ToString();
    }
}
