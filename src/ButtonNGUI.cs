/*
 * NGUI button built on UIObject. It swaps its UISprite between a base sprite name and that name
 * plus "_over" on hover and for 0.25 s after a click. It also plays hover and click sounds, hides
 * an optional "spriteFlash" child on click, and then invokes ClickCallback. The base name is
 * captured in Awake and replaced by SetButtonSprite. justClicked lets GraphicSwap finish its
 * highlight without OnHover reverting it.
 */
using UnityEngine;
using System.Collections;

public class ButtonNGUI : UIObject
{
    /// <summary>
    /// Any value other than -1 makes Awake require a child named "spriteFlash" with a UISprite; the
    /// number itself is not read here.
    /// </summary>
    public int buttonClickIndex = -1;
    public E.UIColors overrideStartColor	= E.UIColors.None;
    public E.SoundList overrideClickSound   = E.SoundList.Default;

    private bool justClicked = false;
    [System.NonSerialized] public UISprite sprite;
    string spriteName = string.Empty;
    private UISprite spriteFlash;

    [System.NonSerialized] public bool ignoreGraphicSwap = false;
    public bool hasOver = true;

    public System.Action ClickCallback;

    public override void Awake()
    {
        base.Awake();
        if (GetComponent<UISprite>() != null)
        {
            spriteName = GetComponent<UISprite>().spriteName;
            sprite = GetComponent<UISprite>();
        }
        justClicked = false;
        if(buttonClickIndex != -1)
        {
            spriteFlash = transform.FindChild("spriteFlash").GetComponent<UISprite>();
            SetFlash(false);
        }

        // Set color
        if (sprite) {
            // None keeps the inspector color. Other values index GameDetails.UIColors by the
            // enum's integer value and parse the result as hex.
            sprite.color = (overrideStartColor == E.UIColors.None)? sprite.color : Utils.HexToColor(GameDetails.UIColors[(int)overrideStartColor]);
        }
    }

    void OnHover(bool isOver)
    {
        if (ignoreGraphicSwap) { return; }

        // An empty name means Awake found no UISprite, so sprite is null and all swapping is
        // skipped.
        if (spriteName != string.Empty && hasOver)
        {
            if (isOver)
            {
                // Play Sound
                Game.SoundM.Play2DSound(E.SoundList.UIHover, 0.5f, 1f);

                sprite.spriteName = spriteName + "_over";
            }
            else
            {
                // While the click highlight is running, leaving hover keeps "_over"; GraphicSwap
                // restores the base name.
                if (!justClicked)
                {
                    sprite.spriteName = spriteName;
                }
            }
        }
    }

    public virtual void OnClick()
    {

        // Play Sound
        E.SoundList soundToPlay = (overrideClickSound == E.SoundList.Default) ? E.SoundList.UIClick : overrideClickSound;
        Game.SoundM.Play2DSound(soundToPlay, 1f, 1f);

        if (spriteName != string.Empty && hasOver)
        {
            StartCoroutine(GraphicSwap());
        }

        if(buttonClickIndex != -1)
        {
            SetFlash(false);
        }

        if (ClickCallback != null)
            ClickCallback();
    }

    IEnumerator GraphicSwap()
    {
        justClicked = true;
        // With the swap ignored there is no yield, so justClicked is set and cleared within the
        // same call.
        if (!ignoreGraphicSwap)
        {
            sprite.spriteName = spriteName + "_over";
            yield return new WaitForSeconds(0.25f);
            sprite.spriteName = spriteName;
        }
        justClicked = false;
    }

    public void SetButtonSprite(string name)
    {
        spriteName = name;
        // Needs the UISprite found in Awake; sprite is null otherwise.
        sprite.spriteName = spriteName;
    }

    public void SetButtonColor(string hexValue)
    {
        sprite.color = Utils.HexToColor(hexValue);
    }

    public void SetFlash(bool isActive)
    {
        if(spriteFlash != null)
        {
            spriteFlash.gameObject.SetActive(isActive);
        }
    }

}
