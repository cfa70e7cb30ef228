/*
 * Holds the frames, renderer, current frame index and frame timing of one frame-cycling sprite
 * effect.
 */
using UnityEngine;

public class FXAnimatedSprite : FXBase
{
    public Sprite[] Sprites;
    public SpriteRenderer Renderer;
    public int CurrentFrameIndex;
    public float FrameTimer;
    public float FrameDelay;
}
