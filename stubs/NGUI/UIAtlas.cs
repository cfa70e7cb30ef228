// Stand-in for NGUI's UIAtlas and UISpriteData: the art that sprites are cut from, with the place of each sprite
// in the atlas texture. An asset: Resources.Load gives a blank one, with no texture and no sprites, so GetSprite
// finds nothing (null) in it.
using System.Collections.Generic;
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
    public Texture texture;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        return spriteList.Find(s => s.name == name);
    }
}
