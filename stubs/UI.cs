// Stand-ins for Unity's UI Image (UnityEngine.UI), TextMeshPro's text (TMPro), UNet's NetworkBehaviour
// (UnityEngine.Networking) and the Joystick Pack's Joystick, none of which can run outside Unity. Nothing is drawn
// and no network is simulated: each keeps what the scripts and the start set.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }

        public override string ToString() => "Image fill " + fill + ", color " + color + ", sprite " + sprite?.name;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";

        public override string ToString() => "Text \"" + text + "\"";
    }
}

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Set by the start on the player that this machine controls.
        /// </summary>
        public bool isLocalPlayer;
    }
}

public class Joystick : UnityEngine.MonoBehaviour
{
    public float Horizontal { get; private set; }
    public float Vertical { get; private set; }

    /// <summary>
    /// Drags the handle to this offset, kept inside the unit circle.
    /// </summary>
    public void Drag(float x, float y)
    {
        float length = Math.Max(1, MathF.Sqrt(x * x + y * y));
        Horizontal = x / length;
        Vertical = y / length;
    }

    public override string ToString() => "Joystick " + Horizontal + ", " + Vertical;
}
