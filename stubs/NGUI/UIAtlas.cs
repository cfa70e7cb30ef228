// Stand-in for NGUI's UIAtlas and UISpriteData: the art that sprites are cut from, with the place of each sprite
// in the atlas texture. An asset, and art is not here: Resources.Load gives a blank placeholder, whose texture is
// blank and which holds every sprite asked of it, blank (at 0,0, of no size).
using UnityEngine;

public class UISpriteData
{
    public string name = "";
    public int x;
    public int y;
    public int width;
    public int height;
}

public class UIAtlas : UnityEngine.Object
{
    public Texture texture = new Texture2D();

    public UISpriteData GetSprite(string name)
    {
        UISpriteData data = new UISpriteData();
        data.name = name;
        return data;
    }
}
