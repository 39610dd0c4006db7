// Stand-in for TextMesh Pro's TMPro.TMP_Text: the text and font size as plain values, no rendering.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        private string m_text = string.Empty;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public float fontSize { get; set; } = 36f;
    }
}
