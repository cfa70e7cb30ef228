/*
 * Runs a four-state loop on the game clock: fade in over fadeIn, stay opaque for onTime, fade out
 * over fadeOut, stay invisible for offTime, then repeat. Each unpaused frame it writes white with
 * that alpha to the renderer's material color.
 */
using UnityEngine;

public class FlashAlpha2D : MonoBehaviour
{

    public float fadeIn;
    public float fadeOut;
    public float onTime;
    public float offTime;

    private float timer;
    private float alpha;
    private int state;
    private Renderer _renderer;

    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        state = 0;
        // alpha is still 0 here, so the object starts invisible.
        _renderer.material.color = new Color(1f, 1f, 1f, alpha);
    }

    void Update()
    {
        if(!Game.Clock.isPaused)
        {
            timer += Game.Clock.deltaTime;

            switch (state)
            {
                case 0: // fade in
                    // With fadeIn 0.5 and timer 0.25, alpha is 0.5. On the switching tick it can
                    // slightly exceed 1, and the zeroed timer drops the overshoot.
                    alpha = timer / fadeIn;
                    if (timer >= fadeIn)
                    {
                        timer = 0f;
                        state = 1;
                    }
                    break;

                case 1: // on
                    alpha = 1f;
                    if (timer >= onTime)
                    {
                        timer = 0f;
                        state = 2;
                    }
                    break;

                case 2: // fade out
                    alpha = 1f - (timer / fadeOut);
                    if (timer >= fadeOut)
                    {
                        timer = 0f;
                        state = 3;
                    }
                    break;

                case 3: // off
                    alpha = 0f;
                    // Strict comparison here, while the other states switch at equality.
                    if (timer > offTime)
                    {
                        timer = 0f;
                        state = 0;
                    }
                    break;
            }

            _renderer.material.color = new Color(1f, 1f, 1f, alpha);
        }
    }

}
