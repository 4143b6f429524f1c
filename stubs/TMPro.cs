// Stand-in for TextMesh Pro (not the real package): a text component.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public float fontSize = 36;
        public bool enableAutoSizing;
        public void SetText(string value) => text = value;
    }
}
