// Replacement for NGUI, the UI library: the widgets' state that the game reads and sets, and the
// object under the player's finger (set by the host while a tap lands on a widget).
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
}

public class UIWidget : MonoBehaviour
{
    public int width;
    public int height;
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public float fillAmount = 1;
}
