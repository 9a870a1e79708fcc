// Stand-in for the interface kit's widgets (UIWidget, UILabel, UISprite, UITexture), written from the callers in src/.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private int mWidth = 100;
    [SerializeField] private int mHeight = 100;
    public int depth;

    public Color color { get; set; } = Color.white;
    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }

    /// <summary>
    /// Does nothing in this stub, whereas NGUI's base widget snaps its transform to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    private string mText = "";
    public Overflow overflowMethod;
    public UIFont bitmapFont;
    public int fontSize = 16;
    public bool supportEncoding = true;
    public UIFont.SymbolStyle symbolStyle;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    // Resized labels follow the font's rule: characters x size, wrapped at the width for ResizeHeight.
    public override int width
    {
        get { return overflowMethod == Overflow.ResizeFreely ? (int)UIFont.Measure(mText, fontSize, 0).x : base.width; }
        set { base.width = value; }
    }

    public override int height
    {
        get
        {
            if (overflowMethod == Overflow.ResizeFreely) return (int)UIFont.Measure(mText, fontSize, 0).y;
            if (overflowMethod == Overflow.ResizeHeight) return (int)UIFont.Measure(mText, fontSize, base.width).y;
            return base.height;
        }
        set { base.height = value; }
    }

    // The printed size is in pixels at scale 1, so the natural scale is one.
    public override void MakePixelPerfect()
    {
        transform.localScale = Vector3.one;
    }
}

public class UISprite : UIWidget
{
    private float mFill = 1f;
    public UIAtlas atlas;
    public string spriteName;

    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }

    public override void MakePixelPerfect()
    {
        UISpriteData sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite != null)
        {
            width = sprite.width;
            height = sprite.height;
        }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
    }
}
