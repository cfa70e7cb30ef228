/*
 * Cycles the SpriteRenderer's alpha through alphaStages, one stage every switchRate seconds of
 * game-clock time, and keeps RGB unchanged. After the last stage it wraps to stage 0. If
 * repeatTimes is not -1, it destroys the object once the wrap count exceeds repeatTimes.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class AnimatedSpriteAlpha : MonoBehaviour {

    /// <summary>
    /// Only seeds the index in Awake; every later cycle starts again at stage 0.
    /// </summary>
    public int startStage = 0;
    public float[] alphaStages = new float[1];
    public float switchRate = 1f;
    public int repeatTimes = -1;
    public bool canPause = false;

    private int alphaIndex;
    private float timer;
    private int repeatCount;    
    
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        alphaIndex = startStage;
        timer = 0f;
        repeatCount = 0;
    }

    void Update()
    {
        if ((canPause && !Game.Clock.isPaused) || (!canPause))
        {
            timer += Game.Clock.deltaTime;

            if (timer > switchRate)
            {
                timer = 0f;
                alphaIndex++;

                // Check repeat and exit
                if (alphaIndex > alphaStages.Length - 1)
                {
                    // The wrap happens before the repeat check, so even the destroying tick
                    // applies stage 0's alpha below.
                    alphaIndex = 0;

                    // Toggle hold sprite
                    if (repeatTimes != -1)
                    {
                        repeatCount++;
                        if (repeatCount > repeatTimes)
                        {                            
                            Destroy(gameObject);                            
                        }
                    }
                }
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alphaStages[alphaIndex]);
            }
        }
    }
}
