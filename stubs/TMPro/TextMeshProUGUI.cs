// Stand-in for TextMeshPro's UI text: holds the text the scripts set.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}
