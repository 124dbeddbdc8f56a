// Stand-in for the text component package (TMPro): a UI text with its colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }
}
