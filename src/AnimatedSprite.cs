/*
 * Flip-book animation driven by the game clock. Awake takes the renderer's current sprite name,
 * drops its last two characters, and loads every Sprite found at resourcePath plus that stem.
 * Update then steps spriteIndex through frames 0 to spriteCount-1, one frame every switchRate
 * seconds, and wraps to repeatIndex. When a limited number of passes runs out, the component
 * either destroys the parent or itself, hides its renderer and may hand the parent to the effect
 * pool, or holds the last frame. PlayNext then starts the sibling named in
 * playAnimSpriteWhenFinished and invokes callback. Reset and Play read the sprites array that
 * Awake loads.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class AnimatedSprite : MonoBehaviour {

    public int startSprite = 0;
    public int spriteCount = 1;
    public float switchRate = 1f;
    /// <summary>
    /// A value of -1 loops forever. Any other value counts passes, and the finish branch runs once
    /// repeatCount exceeds it, so 0 plays one pass and 2 plays three.
    /// </summary>
    public int repeatTimes = -1;
    public bool destroyOnFinished = true;
    public bool destroyParent = true;
    public bool playOnAwake = true;
    public bool canPause = false;
    /// <summary>
    /// Frame used after each wrap, so frames below it play only on the first pass.
    /// </summary>
    public int repeatIndex = 0;
    public string resourcePath = string.Empty;

    private int spriteIndex;
    private float timer;
    private int repeatCount;
    private string spriteName;
    private bool holdSprite = false;
    private SpriteRenderer spriteRenderer;
    private Sprite[] sprites;
    public string playAnimSpriteWhenFinished = string.Empty;
    private AnimatedSprite nextAnim;
    public System.Action callback;
    public bool hideWhenFinished = false;
    public bool hideOnFinishedSR = false;
    public bool throwIntoPool = false;

    public int GetCurrentIndex()
    {
        return spriteIndex;
    }

    void Awake()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
        spriteIndex = startSprite;
        timer = 0f;
        repeatCount = 0;
        spriteName = spriteRenderer.sprite.name;
        // For example, "explode_01" becomes "explode_". A name shorter than two characters makes
        // Remove throw.
        spriteName = spriteName.Remove(spriteName.Length - 2, 2);
        
        sprites = Resources.LoadAll<Sprite>(resourcePath + spriteName); // Grab matching sprites with same name minus last 2 chars

        if(!string.IsNullOrEmpty(playAnimSpriteWhenFinished)) {
            // The sibling is looked up once, under the parent, by child name.
            nextAnim = transform.parent.FindChild(playAnimSpriteWhenFinished).GetComponent<AnimatedSprite>();
        }

        if(!playOnAwake)
        {
            // holdSprite blocks frame advances until Play clears it.
            holdSprite = true;
        }
    }

    void OnEnable()
    {
        spriteRenderer.enabled = true;
        // The stem is recomputed, but the frames loaded in Awake stay in use; Reset shows
        // startSprite from that array.
        spriteName = spriteRenderer.sprite.name;
        spriteName = spriteName.Remove(spriteName.Length - 2, 2);
        Reset();
    }

    public void Reset()
    {
        spriteIndex = startSprite;
        timer = 0f;
        repeatCount = 0;
        spriteRenderer.sprite = sprites[spriteIndex];
    }

    void Update()
    {
        // This reduces to "not paused, or canPause is off". With canPause false the animation
        // keeps running while the game clock is paused.
        if((canPause && !Game.Clock.isPaused) || (!canPause))
        {
            timer += Game.Clock.deltaTime;

            // The timer is zeroed rather than reduced, so any time beyond switchRate is dropped
            // and frames change on whole ticks.
            if (timer > switchRate && !holdSprite)
            {
                timer = 0f;
                spriteIndex++;

                // Check repeat and exit
                if (spriteIndex > spriteCount - 1)
                {
                    // Toggle hold sprite
                    if (repeatTimes != -1)
                    {
                        repeatCount++;
                        // With repeatTimes 1, the first wrap gives a count of 1 and loops again.
                        // The second wrap gives 2 and finishes, so two passes play.
                        if (repeatCount > repeatTimes)
                        {
                            if (destroyOnFinished)
                            {
                                if (destroyParent)
                                {                                    
                                    // PlayNext runs first so the chained animation and callback
                                    // still fire. Unity destroys the object only after the current
                                    // frame.
                                    PlayNext();                                            

                                    Debug.LogError("[AnimatedSprite] (Possible Error Due to Not pooling): Destroying parent: " + transform.parent.name);
                                    Destroy(transform.parent.gameObject);
                                    
                                }
                                else
                                {
                                    
                                    PlayNext();

                                    if (hideOnFinishedSR) {
                                        spriteRenderer.enabled = false;

                                        if (throwIntoPool) {
                                            // Only a hidden renderer with throwIntoPool set sends
                                            // the parent back to the pool, keyed by the parent's
                                            // name.
                                            Game.EffectDead(transform.parent.gameObject, transform.parent.name);
                                        }
                                    }
                                    else {
                                        Debug.LogError("[AnimatedSprite] (Possible Error Due to Not pooling): Destroying this: " + name);
                                        Destroy(gameObject);
                                    }
                                }
                            }
                            else
                            {
                                holdSprite = true; // Ran out of repeats
                                // When out of repeats the held frame is the last one.
                                spriteIndex = spriteCount - 1; // set to end
                            }
                            // This runs whether or not destroyOnFinished is set. Deactivating
                            // stops Update until Play reactivates the object.
                            if (hideWhenFinished) {
                                PlayNext();
                                gameObject.SetActive(false);
                            }
                        }
                    }
                    // In the destroy branches holdSprite stays false, so the index still wraps and
                    // a frame is assigned below.
                    if (!holdSprite)
                        spriteIndex = repeatIndex;
                }
                spriteRenderer.sprite = sprites[spriteIndex];
            }
        }
    }

    void PlayNext()
    {
        // At the very last sprite, trigger next AnimSprite
        // Does not destroy anything => don't change active state on this, or parent
        if (nextAnim) {
            nextAnim.Play();
        }
        if (callback != null)
            callback();
    }

    [ContextMenu("Play")]
    public void Play()
    {
        // Reactivating an inactive object runs OnEnable, which calls Reset before the fields below
        // are set.
        gameObject.SetActive(true);
        timer = 0f;
        holdSprite = false;
        spriteIndex = startSprite;
        // Returns without touching the renderer if Awake has not cached it yet.
        if (spriteRenderer == null) // Check for missing sprite renderer
            return;
        spriteRenderer.sprite = sprites[spriteIndex];
    }

    public void SetSprite(string spritePath)
    {
        // The index is not reset. The new array must hold at least spriteCount frames, because
        // Update indexes up to spriteCount-1.
        sprites = GameResources.GetSprites(spritePath);
    }

    public void SetSpriteIndex(int index)
    {
        // Only the displayed frame changes; spriteIndex is left alone, so the next tick continues
        // from the old index.
        spriteRenderer.sprite = sprites[index];
    }
}
