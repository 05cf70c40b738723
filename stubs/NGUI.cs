// Plain stand-in of the NGUI widgets the scripts call: labels, sprites, a slider, a panel and a centring helper that only hold their values.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public float height;
    public Vector4 baseClipRegion;
}

public class UICenterOnChild : MonoBehaviour
{
}
