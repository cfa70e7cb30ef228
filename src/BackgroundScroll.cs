/*
 * Scrolls the renderer material's main texture offset on both axes by speed times game-clock
 * delta, starting from the material's offset at Start. Scrolling stops while the clock is paused.
 */
using UnityEngine;

public class BackgroundScroll : MonoBehaviour
{
    public float sideScrollSpeed; // For when the background is a large image. I don't know a way to stream different sized textures.
    public float scrollSpeed = -0.25f;
    public float alpha = 1f;
    public float offsetX;
    public float offsetY;

    void Start()
    {
        offsetX = GetComponent<Renderer>().material.mainTextureOffset.x;
        offsetY = GetComponent<Renderer>().material.mainTextureOffset.y;
    }

    void Update()
    {
        if (!Game.Clock.isPaused)
        {
            offsetX += Game.Clock.deltaTime * sideScrollSpeed;
            offsetY += Game.Clock.deltaTime * scrollSpeed;
            // Only values above 1 are folded back. With the default negative scrollSpeed, offsetY
            // keeps decreasing without wrapping.
            if (offsetX > 1f)
            {
                offsetX -= 1f;
            }

            if (offsetY > 1f)
            {
                offsetY -= 1f;
            }

            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetX, offsetY);
        }
    }

    public void IncreaseSpeed(float val)
    {
        scrollSpeed += val;
        // Capped at 0.5 with no lower bound, so 0.4 plus 0.3 gives 0.5.
        scrollSpeed = Mathf.Min(scrollSpeed, 0.5f);
    }

    public void SetSpeed(float speed, bool isSideScroll = false)
    {
        if (isSideScroll) {
            sideScrollSpeed = speed;
        }
        else {
            scrollSpeed = speed;
        }
        
    }
}
