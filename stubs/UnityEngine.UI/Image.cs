// Stand-in for Unity UI's UnityEngine.UI.Image: the sprite as a plain value, no rendering.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }
}
