// Stand-in for NGUI's UISprite: a widget showing the sprite of that name from an atlas, filled to
// fillAmount (0 to 1).
public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
}
