// Stand-in for the 2D Toolkit UI (tk2d*) and EasyFontTextMesh labels: components that only keep their state
// (text, sprite name, colours, scale, dimensions, clipping, a text input's text, a scroll area's values, a camera's
// raycast mask). Nothing is drawn; the host reads tk2dTextMesh.text, EasyFontTextMesh.text and tk2dBaseSprite.spriteName.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int SortingOrder;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions = new Vector2(50, 50);
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Vector2 clipTopRight = new Vector2(1, 1);
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}

public class EasyFontTextMesh : MonoBehaviour
{
    public string text = "";
    public Color FontColorTop = Color.white;
    public Color FontColorBottom = Color.white;
    public Color OutlineColor = Color.black;
    public bool EnableShadow;
    public Color ShadowColor = Color.black;
    public bool EnableOutline;
    public int LineOfNum;
}

public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode { None, FitVisible, StretchToFit }
    public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}

public class tk2dCamera : MonoBehaviour
{
    tk2dCameraResolutionOverride resolutionOverride;

    public tk2dCameraResolutionOverride CurrentResolutionOverride
    {
        get
        {
            if (resolutionOverride == null)
                resolutionOverride = new tk2dCameraResolutionOverride();
            return resolutionOverride;
        }
    }
}

// Which layers a UI camera's touches reach (bit mask of layers, -1 = all).
public class tk2dUICamera : MonoBehaviour
{
    public int raycastLayerMask = -1;

    public void AssignRaycastLayerMask(int mask)
    {
        raycastLayerMask = mask;
    }
}

// A text field: Text holds what was typed and is mirrored into the label inputLabel2 when one is wired.
public class tk2dUITextInput : MonoBehaviour
{
    public tk2dTextMesh inputLabel2;
    public string text = "";

    public string Text
    {
        get { return text; }
        set
        {
            text = value ?? "";
            if (inputLabel2 != null)
                inputLabel2.text = text;
        }
    }
}

// A scroll area: content and visible lengths, and the scroll position Value in 0..1.
public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
    public float VisibleAreaLength;
    float value;

    public float Value
    {
        get { return value; }
        set { this.value = Mathf.Clamp01(value); }
    }
}
