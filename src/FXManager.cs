/*
 * Runs fixed-size pools of visual effects: run smoke, coin pops, floating UI labels, ground
 * splats, death particles, one-shot animated sprites and looping section sprites. FXInit must run
 * first; it creates the scene and UI parents and then allocates every pool, with each entry
 * starting at LifeTime 0, which marks it free. Spawn methods take the first free entry through
 * FXFindDead, set its timer and lifetime, and do nothing when the pool is full. Tick advances each
 * pool, and FXTick or FXKill returns an expired entry to the free state by zeroing its LifeTime
 * and hiding it.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections.Generic;

public static class FXManager 
{
    private const string kPathPrefabs = "Prefabs/FX/";
    private const string kPathSprites = "Sprites/FX/";
    private const string kPathUI = "UI/";

    /// <summary>
    /// Pool sizes are fixed at init; once every entry of a pool is alive, further spawns of that
    /// kind are dropped rather than allocating.
    /// </summary>
    private const int kSmokeCapacity = 10;
    private const int kLabelCapacity = 15;
    private const int kDamageLabelFontSize = 62;
    private const int kScrollLabelFontSize = 46;
    private const float kLabelLifeTime = 0.8f;
    private const int kSplatCapacity = 8;
    private const int kSplatSpriteCount = 8;
    private const float kSplatLifeTime = 3f;
    private const int kCoinCapacity = 10;
    private const float kCoinLifeTime = 0.4f;
    private const int kParticlesCapacity = 16;
    private const float kDeathParticlesLifeTime = 2f;
    private const float kAnimatedSpriteFrameDelay = 0.15f;
    private const int kAnimatedSpriteCapacity = 5;
    private const int kSectionSpriteCapacity = 40;

    /// <summary>
    /// Coin pop entry; SpawnPosition is the base point the jump animation offsets from, since
    /// Transform.position is rewritten every tick.
    /// </summary>
    private class FXCoin : FXBase
    {
        public FXAnimatedSprite Sprite;
        public Vector3 SpawnPosition;
    }
    /// <summary>
    /// Run smoke entry; Rotation is a spin rate in degrees per second around Y, and MaxScale is the
    /// size reached at the end of its life before the player scale attribute is added.
    /// </summary>
    private class FXRunSmoke : FXBase
    {
        public SpriteRenderer Renderer;
        public float Rotation;
        public float MaxScale;
        public float Scale;
        public float Alpha;
    }
    /// <summary>
    /// Floating label entry; Force scales only the vertical velocity and decays over time, so the
    /// label rises and then sinks.
    /// </summary>
    private class FXLabel : FXBase
    {
        public UILabel Label;
        public float Force;
        public Vector2 Velocity;
    }
    private class FXSplat : FXBase
    {
        public SpriteRenderer Renderer;
    }
    private class FXParticles : FXBase
    {
        public ParticleSystem[] Particles;
    }
    private enum AnimationType
    {
        Loop,
        Timed,
    }
    
    public static Transform FXSceneParent;
    public static Transform FXUIParent;

    //fx objects
    private static FXCoin[] FXCoinGold;
    /// <summary>
    /// Gold and epic coins are separate pools of equal size; SpawnCoin chooses between them by
    /// currency type.
    /// </summary>
    private static FXCoin[] FXCoinEpic;
    private static FXRunSmoke[] FXSmokes;
    private static FXLabel[] FXLabels;
    /// <summary>
    /// Indexed first by (int)E.AnimatedSpriteType, then by pool slot.
    /// </summary>
    private static FXAnimatedSprite[][] FXSprites;
    /// <summary>
    /// Two sections of wrappers that borrow renderers from scene objects; they have no lifetime and
    /// animate while their section count is non-zero.
    /// </summary>
    private static FXAnimatedSprite[][] FXSectionSprites;
    
    private static Sprite[] FXSplatSprites;
    private static FXSplat[] FXSplats;
    private static FXParticles[] FXDeathParticles;

    /// <summary>
    /// Number of bound wrappers per section; FXUpdateSectionSprites animates only the first
    /// this-many entries, so 0 stops a section.
    /// </summary>
    private static int[] SectionSpriteCount = new int[2];

    /// <summary>
    /// The parents must exist before the pool initializers below, because those instantiate their
    /// objects under FXSceneParent or FXUIParent.
    /// </summary>
    public static void FXInit()
    {
        FXSceneParent = new GameObject("FXSceneParent").transform;

        // Labels are UI objects, so their parent is placed under the UI root's camera rather than
        // in the scene.
        var mainCamera = GameObject.Find("UI Root").transform.Find("Camera");
        FXUIParent = new GameObject("FXUIParent").transform;
        FXUIParent.SetParent(mainCamera);
        //parent has different resolution
        Utils.Reset(FXUIParent);

        FXInitCoins();
        FXInitRunSmoke();
        FXInitLabels();
        FXInitSplats();
        FXInitParticles();
        FXInitAnimatedSprites();
        FXInitSectionSprites();
    }

    /// <summary>
    /// Each update reads the frame delta, so every live effect advances by one delta per call;
    /// section sprites update last, after the timed pools.
    /// </summary>
    public static void Tick()
    {
        FXUpdateRunSmoke();
        FXUpdateCoins();
        FXUpdateLabels();
        FXUpdateSplats();
        FXUpdateParticles();
        FXUpdateAnimatedSprites_All();
        FXUpdateSectionSprites();
    }

    /// <summary>
    /// Hides and frees the smoke, coin, label, splat and particle pools; animated and section
    /// sprites are left as they are.
    /// </summary>
    public static void FXKillAll()
    {
        FXKill(FXSmokes);
        FXKill(FXCoinEpic);
        FXKill(FXCoinGold);
        FXKill(FXLabels);
        FXKill(FXSplats);
        FXKill(FXDeathParticles);
    }

    /// <summary>
    /// Linear scan for the first entry with LifeTime 0 starting at StartIndex; returns null when
    /// none is free, which callers treat as "skip this spawn".
    /// </summary>
    static private T FXFindDead<T>(T[] Array, int StartIndex = 0) where T : FXBase
    {
        T result = null;
        for (int i = StartIndex; i < Array.Length; i++)
        {
            var fx = Array[i];
            // Exact comparison works because FXKill writes 0f and entries start at the default 0.
            if (fx.LifeTime == 0f)
            {
                result = fx;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Order matters: Timer takes the old LifeTime before it is zeroed, so the entry's timer rests
    /// at its end value while LifeTime 0 flags it free for FXFindDead.
    /// </summary>
    static private void FXKill<T>(T FX) where T : FXBase
    {
        FX.Timer = FX.LifeTime;
        FX.LifeTime = 0f;
        Utils.SetActive(FX.Transform, false);
    }

    static private void FXKill<T>(T[] FX) where T : FXBase
    {
        for (int i = 0; i < FX.Length; i++)
            FXKill(FX[i]);
    }

    /// <summary>
    /// Resets the timer and sets a positive LifeTime, which is what makes the entry count as alive,
    /// then moves and shows it.
    /// </summary>
    static private void FXRevive<T>(T FX, Vector3 Position, float LifeTime) where T : FXBase
    {
        FX.Timer = 0f;
        FX.LifeTime = LifeTime;
        FX.Transform.position = Position;
        Utils.SetActive(FX.Transform, true);
    }

    /// <summary>
    /// Instantiates under Parent, resets its local transform and hides it so pooled objects start
    /// invisible until revived.
    /// </summary>
    static private Transform FXNew(GameObject Prefab, Transform Parent)
    {
        var result = GameResources.Instantiate(Prefab, Parent).transform;
        Utils.Reset(result.transform);
        Utils.SetActive(result, false);
        return result;
    }

    /// <summary>
    /// Advances Timer and returns true while the effect is alive; once Timer exceeds LifeTime it
    /// kills the entry and returns false, so callers skip this frame's animation.
    /// </summary>
    static private bool FXTick<T>(T FX) where T : FXBase
    {
        FX.Timer += Time.deltaTime;
        bool result;

        // Strict greater-than: with LifeTime 0.4, a Timer of exactly 0.4 still animates one more
        // frame.
        if (FX.Timer > FX.LifeTime)
        {
            FXKill(FX);
            result = false;
        }
        else
            result = true;

        return result;
    }

    /// <summary>
    /// Effects lying on the ground scroll downward with the player's relative speed and are freed
    /// once they pass the death marker's height.
    /// </summary>
    static private void FXMoveOnGround<T>(T FX) where T : FXBase
    {
        // Movement uses the game clock's delta, while the lifetime in FXTick uses Time.deltaTime.
        if (Game.PlayerM.useRelativeSpeed)
            FX.Transform.position += Vector3.down * Game.PlayerM.RelativeSpeed * Game.Clock.deltaTime;
        
        //kill fx when underneath player
        if (FX.Transform.position.y <= Game.dummyDeath.position.y)
            FXKill(FX);
    }

    #region FX_Run_Smoke

    /// <summary>
    /// Builds smoke objects directly from the prefab and caches each one's "smoke" child renderer,
    /// which is recoloured every frame.
    /// </summary>
    static private void FXInitRunSmoke()
    {
        //retrieve prebab
        var smokePrefab = GameResources.GetPrefab(kPathPrefabs + "fxRunSmoke");

        FXSmokes = new FXRunSmoke[kSmokeCapacity];
        for (int i = 0; i < kSmokeCapacity; i++)
        {
            var smoke = new FXRunSmoke();
            var transform = GameResources.Instantiate(smokePrefab, FXSceneParent).transform;
            smoke.Transform = transform;
            smoke.Renderer = transform.FindChild("smoke").GetComponent<SpriteRenderer>();
            FXSmokes[i] = smoke;
            Utils.SetActive(transform, false);
        }
    }

    /// <summary>
    /// Animates live smoke: spin, drift backwards, grow and fade as its life fraction t goes from 0
    /// to 1.
    /// </summary>
    static private void FXUpdateRunSmoke()
    {
        // While paused the whole smoke pool freezes, including lifetimes.
        if (Game.Clock.isPaused) return;

        const float alpha_min = 0f;
        const float alpha_max = 0.5f;
        const float moveSpeedMultiplier = 0.25f;
        const float smokeFadeOutCoefficient = 0.85f;

        for (int i = 0; i < FXSmokes.Length; i++)
        {
            var fx = FXSmokes[i];
            if (fx.LifeTime > 0f)
                if (FXTick(fx))
                {
                    // Timer also gains the game clock delta here, on top of the Time.deltaTime
                    // already added inside FXTick.
                    fx.Timer += Game.Clock.deltaTime;
                    //get life cycle percentage
                    float t = fx.Timer / fx.LifeTime;
                    //track using wp instead of lp @ 1/4 speed
                    fx.Transform.Translate(Vector3.back * Game.PlayerM.RelativeSpeed * Game.Clock.deltaTime * moveSpeedMultiplier);
                    // Spin rate is the per-spawn random value, scaled by the clock delta.
                    fx.Transform.Rotate(new Vector3(0f, fx.Rotation * Game.Clock.deltaTime, 0f));
                    // Scale never drops below 1 before the attribute is added: with MaxScale 3 at
                    // t = 0.5 it is max(1, 1.5) = 1.5 plus the player scale value.
                    fx.Scale = Mathf.Max(1f, t * fx.MaxScale) + Game.PlayerM.GetAttribValue(E.Attribs.PlayerScale);
                    // Alpha is capped at 0.5 until 1 - 0.85t falls under it, at about t = 0.59; at
                    // t = 1 it reaches 0.15.
                    fx.Alpha = Mathf.Min(alpha_max, alpha_min + 1f - t * smokeFadeOutCoefficient);
                    fx.Transform.localScale = Vector3.one * fx.Scale;
                    fx.Renderer.color = new Color(0.6f, 0.4f, 0.3f, fx.Alpha);
                }
        }
    }

    /// <summary>
    /// spawn run smoke fx
    /// </summary>
    static public void SpawnFXRunSmoke(Vector3 Position, Quaternion Rotation)
    {
        // Smoke is revived by hand rather than through FXRevive because it also needs rotation,
        // scale and random spin set.
        var fx = FXFindDead(FXSmokes);
        if (fx != null)
        {
            // Each puff lives 1.25 seconds, spins at a random -25 to 25 degrees per second and
            // grows toward a random 2.5 to 3.25.
            const float lifetimeMax = 1.25f;
            const float rotationMin = -25f;
            const float rotationMax = 25f;
            const float maxScaleMin = 2.5f;
            const float maxScaleMax = 3.25f;

            fx.Timer = 0f;
            fx.LifeTime = lifetimeMax;
            fx.Rotation = UnityEngine.Random.Range(rotationMin, rotationMax);
            fx.MaxScale = UnityEngine.Random.Range(maxScaleMin, maxScaleMax);
            fx.Scale = 0f;
            fx.Alpha = 0f;
            var transform = fx.Transform;
            transform.position = Position;
            // Starts nearly invisible in size; FXUpdateRunSmoke sets the real scale on the next
            // tick.
            transform.localScale = Vector3.one * 0.01f;
            transform.rotation = Rotation;
            Utils.SetActive(transform, true);
        }
    }

    #endregion
    #region Animations

    /// <summary>
    /// Advances a sprite's frame once its frame timer passes FrameDelay and wraps back to frame 0
    /// after the last one; lifetime is not checked here.
    /// </summary>
    static public void FXUpdateAnimatedSprite(FXAnimatedSprite Sprite)
    {
        Sprite.FrameTimer += Time.deltaTime;
        // At most one frame advances per call, however large the delta.
        if (Sprite.FrameTimer > Sprite.FrameDelay)
        {
            // Any time beyond FrameDelay is dropped rather than carried over.
            Sprite.FrameTimer = 0f;

            //increment frame index
            Sprite.CurrentFrameIndex ++;
            // With 4 frames, index 3 goes to 4 and wraps to 0.
            if (Sprite.CurrentFrameIndex >= Sprite.Sprites.Length)
                Sprite.CurrentFrameIndex = 0;

            //apply frame
            Sprite.Renderer.sprite = Sprite.Sprites[Sprite.CurrentFrameIndex];
        }
    }

    /// <summary>
    /// Binds the wrapper to a transform, renderer and frame set, using the shared 0.15-second frame
    /// delay.
    /// </summary>
    static public void FXInitAnimatedSprite(FXAnimatedSprite Sprite, Transform Transform, SpriteRenderer Renderer, Sprite[] Sprites)
    {
        Assert.IsNotNull(Transform);
        Assert.IsNotNull(Renderer);
        
        Sprite.Transform = Transform;
        Sprite.Renderer = Renderer;
        Sprite.Sprites = Sprites;
        Sprite.FrameDelay = kAnimatedSpriteFrameDelay;
    }

    /// <summary>
    /// Derives the frame set from the renderer's current sprite name and loads it from the FX
    /// sprite folder.
    /// </summary>
    static public void FXInitAnimatedSprite(FXAnimatedSprite Sprite,
        Transform Transform, SpriteRenderer Renderer)
    {
        //parse name of file from sprite name
        var filename = Renderer.sprite.name;
        // The name must contain '_': everything from the last '_' on is removed, so "name_3" loads
        // all sprites at Sprites/FX/name; without '_' LastIndexOf returns -1 and Remove throws.
        const char delimiter = '_';
        //remove frame index suffix
        filename = filename.Remove(filename.LastIndexOf(delimiter));
        var sprites = GameResources.LoadAll<Sprite>(kPathSprites + filename);
        FXInitAnimatedSprite(Sprite, Transform, Renderer, sprites);
    }

    /// <summary>
    /// Restarts from frame 0 and shows it immediately, so a reused entry does not flash its
    /// previous frame.
    /// </summary>
    static public void FXResetAnimatedSprite(FXAnimatedSprite Sprite)
    {
        Sprite.FrameTimer = 0f;
        Sprite.CurrentFrameIndex = 0;
        Sprite.Renderer.sprite = Sprite.Sprites[0];
    }

    /// <summary>
    /// Updates the first Count entries with no lifetime check; used for section sprites, which loop
    /// until stopped.
    /// </summary>
    static private void FXUpdateAnimatedSprites_Direct(FXAnimatedSprite[] Sprites, int Count)
    {
        for (int i = 0; i < Count; i++)
        {
            var sprite = Sprites[i];
            FXUpdateAnimatedSprite(sprite);
        }
    }

    /// <summary>
    /// Lifetime-driven update for one pool: expired entries are killed, live ones advance a frame.
    /// </summary>
    static private void FXUpdateAnimatedSprites_Array(FXAnimatedSprite[] Sprites)
    {
        for (int i = 0; i < Sprites.Length; i++)
        {
            var sprite = Sprites[i];
            if (sprite.LifeTime > 0f)
            {
                // Same rule as FXTick: an entry dies only once Timer strictly exceeds LifeTime.
                sprite.Timer += Time.deltaTime;
                if (sprite.Timer > sprite.LifeTime)
                    FXKill(sprite);
                else
                    FXUpdateAnimatedSprite(sprite);
            }
        }
    }

    /// <summary>
    /// The enum value is used directly as the pool index.
    /// </summary>
    static private void FXUpdateAnimatedSprites_Type(E.AnimatedSpriteType Type)
    {
        var arr = FXSprites[((int)Type)];
        FXUpdateAnimatedSprites_Array(arr);
    }

    /// <summary>
    /// Relies on FXSprites having one pool per enum value below Count, as built in
    /// FXInitAnimatedSprites.
    /// </summary>
    static private void FXUpdateAnimatedSprites_All()
    {
        for (int i = 0; i < FXSprites.Length; i++)
            FXUpdateAnimatedSprites_Type((E.AnimatedSpriteType)i);
    }

    /// <summary>
    /// Returns the revived transform so the caller can adjust it, or null when that type's pool is
    /// full.
    /// </summary>
    static public Transform SpawnAnimatedSprite(Vector3 Position, E.AnimatedSpriteType SpriteType)
    {
        Transform result;
        var sprite = FXFindDead(FXSprites[((int)SpriteType)]);

        if (sprite == null)
            result = null;
        else
        {
            result = sprite.Transform;
            var frameCount = sprite.Sprites.Length;
            // Lifetime covers exactly one pass through the frames: 6 frames at 0.15 seconds give
            // 0.9 seconds.
            float lifeTime = sprite.FrameDelay * frameCount;
            FXRevive(sprite, Position, lifeTime);
            FXResetAnimatedSprite(sprite);
        }

        return result;
    }

    /// <summary>
    /// Builds five instances per sprite type, all from the one burst prefab, each type with its own
    /// frame set.
    /// </summary>
    static private void FXInitAnimatedSprites()
    {
        //single prefab for multiple sprites
        var prefab = GameResources.GetPrefab(kPathPrefabs + "fxBurst");

        //allocate animated sprites
        const int animCapacity = kAnimatedSpriteCapacity;
        // Count acts as the number of real types, so each value below it gets a pool.
        int spriteCount = (int)E.AnimatedSpriteType.Count;

        FXSprites = new FXAnimatedSprite[spriteCount][];
        string filepath = kPathSprites + "fx";

        for (int i = 0; i < spriteCount; i++)
        {
            FXSprites[i] = new FXAnimatedSprite[animCapacity];
            // The enum name is appended to the path, so each type loads every sprite at
            // Sprites/FX/fx followed by that name.
            var prefix = filepath + ((E.AnimatedSpriteType)i);
            var sprites = GameResources.LoadAll<Sprite>(prefix);
            
            for (int j = 0; j < animCapacity; j++)
            {
                var transform = FXNew(prefab, FXSceneParent);
                var sprite = new FXAnimatedSprite();
                var renderer = transform.GetComponentInChildren<SpriteRenderer>();
                FXInitAnimatedSprite(sprite, transform, renderer, sprites);
                FXSprites[i][j] = sprite;
            }
        }
    }

    /// <summary>
    /// Only empty wrappers are created here; FXStartSectionSprites later binds them to scene
    /// renderers.
    /// </summary>
    static private void FXInitSectionSprites()
    {
        const int animCapacity = kSectionSpriteCapacity;
        const int sectionsCount = 2;
        FXSectionSprites = new FXAnimatedSprite[sectionsCount][];
        FXSectionSprites[0] = new FXAnimatedSprite[animCapacity];
        FXSectionSprites[1] = new FXAnimatedSprite[animCapacity];

        for (int i = 0; i < sectionsCount; i++)
        {
            for (int j = 0; j < animCapacity; j++)
            {
                //create wrapper for sectional sprite animations
                var sprite = new FXAnimatedSprite();
                FXSectionSprites[i][j] = sprite;
            }
        }
    }

    /// <summary>
    /// Binds up to 40 scene sprites of one section to that section's wrappers and starts animating
    /// them on the next tick.
    /// </summary>
    static public void FXStartSectionSprites(int SectionIndex, EnviroAnimSprite[] Sprites)
    {
        // Scene sprites beyond the capacity are left unanimated.
        int count = Mathf.Min(Sprites.Length, kSectionSpriteCapacity);
        SectionSpriteCount[SectionIndex] = count;

        for (int i = 0; i < count; i++)
        {
            EnviroAnimSprite enviro = Sprites[i];
            FXAnimatedSprite envSprite = FXSectionSprites[SectionIndex][i];
            var renderer = enviro.GetComponent<SpriteRenderer>();
            // The wrapper stores the parent of the scene object as its transform, and uses the
            // frames listed on the scene component.
            FXInitAnimatedSprite(envSprite, enviro.transform.parent, renderer, enviro.Sprites);
        }
    }

    /// <summary>
    /// Clearing the count stops updates; the bindings stay until the next start.
    /// </summary>
    static public void FXStopSectionSprites(int SectionIndex)
    {
        Assert.IsTrue(SectionIndex == 0 || SectionIndex == 1);
        SectionSpriteCount[SectionIndex] = 0;
    }

    /// <summary>
    /// Each of the two sections is animated only while it has bound sprites.
    /// </summary>
    static private void FXUpdateSectionSprites()
    {
        if (SectionSpriteCount[0] > 0)
            FXUpdateAnimatedSprites_Direct(FXSectionSprites[0], SectionSpriteCount[0]);
        if (SectionSpriteCount[1] > 0)
            FXUpdateAnimatedSprites_Direct(FXSectionSprites[1], SectionSpriteCount[1]);
    }

    #endregion
    #region Collectables

    /// <summary>
    /// Both coin pools are filled the same way, with their own prefab.
    /// </summary>
    static private void FXInitCoins()
    {
        const string kPrefabNameGold = kPathPrefabs + "fxCoinGold";
        const string kPrefabNameEpic = kPathPrefabs + "fxCoinEpic";
        
        AllocateCoinArray(ref FXCoinGold, kCoinCapacity, kPrefabNameGold);
        AllocateCoinArray(ref FXCoinEpic, kCoinCapacity, kPrefabNameEpic);
    }

    /// <summary>
    /// Each coin gets an animated sprite whose frames come from its renderer's initial sprite name.
    /// </summary>
    static private void AllocateCoinArray(ref FXCoin[] Result, int Capacity, string PrefabPath)
    {
        var prefab = GameResources.GetPrefab(PrefabPath);

        Result = new FXCoin[Capacity];
        for (int i = 0; i < Capacity; i++)
        {
            var transform = FXNew(prefab, FXSceneParent);
            var spriteRenderer = transform.GetComponent<SpriteRenderer>();
            var sprite = new FXAnimatedSprite();
            // This overload parses the sprite name, so each coin prefab's renderer needs a sprite
            // named with a '_' frame suffix.
            FXInitAnimatedSprite(sprite, transform, spriteRenderer);

            Result[i] = new FXCoin()
            {
                Sprite = sprite,
                Transform = transform,
            };
        }
    }

    /// <summary>
    /// Both coin pools are animated each tick.
    /// </summary>
    static private void FXUpdateCoins()
    {
        FXUpdateCoins(FXCoinGold);
        FXUpdateCoins(FXCoinEpic);
    }

    /// <summary>
    /// A live coin jumps up to 0.5 above its spawn point over 0.3 seconds and pulses in scale over
    /// 0.2 seconds, following the jump and shock curves.
    /// </summary>
    static private void FXUpdateCoins(FXCoin[] Coins)
    {
        //move&scale&animate coin effects

        const float scale_min = 0.25f;
        const float scale_max = 1.5f;
        const float duration_lerp = 0.3f;
        const float duration_scale = 0.2f;
        const float peak_height = 0.5f;

        for (int i = 0; i < Coins.Length; i++)
        {
            var fxCoin = Coins[i];
            // The LifeTime check comes first, so FXTick only runs on live coins.
            if (fxCoin.LifeTime > 0 && FXTick(fxCoin))
            {
                // Both fractions keep growing past 1 within the 0.4-second life; at Timer 0.1 they
                // are 0.33 and 0.5.
                float lp_percent = fxCoin.Timer / duration_lerp;
                //quickly to max size then back to normal
                float scalePercent = fxCoin.Timer / duration_scale;

                //animate pos
                AnimationCurve lpCurve = CurveContainer.At[(int)CurveContainer.AnimationCurveType.Jump];
                AnimationCurve scaleCurve = CurveContainer.At[(int)CurveContainer.AnimationCurveType.Shock];
                // The curve value blends between the base point and the peak height, so 0 is the
                // spawn point and 1 is 0.5 higher.
                var lp = Vector3.Lerp(
                    fxCoin.SpawnPosition,
                    fxCoin.SpawnPosition + new Vector3(0f, peak_height, 0f),
                    lpCurve.Evaluate(lp_percent));
                // z stays 1 while x and y move between 0.25 and 1.5.
                var sp = Vector3.Lerp(
                    new Vector3(scale_min, scale_min, 1f),
                    new Vector3(scale_max, scale_max, 1f),
                    scaleCurve.Evaluate(scalePercent));

                //apply values
                fxCoin.Transform.position = lp;
                fxCoin.Transform.localScale = sp;
                FXUpdateAnimatedSprite(fxCoin.Sprite);
            }
        }
    }

    /// <summary>
    /// Shows one coin pop; the call is dropped if the chosen pool is full.
    /// </summary>
    static public void SpawnCoin(int CurrencyType,
        Vector3 Position, Quaternion Rotation)
    {
        // Currency type 0 selects gold; any other value selects epic.
        var coins = CurrencyType == 0 ? FXCoinGold : FXCoinEpic;
        var coin = FXFindDead(coins);
        if (coin != null)
        {
            coin.SpawnPosition = Position;
            coin.Transform.rotation = Rotation;
            FXRevive(coin, Position, kCoinLifeTime);
            FXResetAnimatedSprite(coin.Sprite);
        }
    }
    #endregion
    #region UI_Labels

    /// <summary>
    /// Label objects go under the UI parent, and each caches its "label" child for text, colour and
    /// font size.
    /// </summary>
    static private void FXInitLabels()
    {
        var prefabWithArc = GameResources.GetPrefab(kPathUI + "cmpArcLabel");
        FXLabels = new FXLabel[kLabelCapacity];
        for (int i = 0; i < kLabelCapacity; i++)
        {
			var transform = FXNew(prefabWithArc, FXUIParent);
            var fxLabel = new FXLabel();
			fxLabel.Transform = transform;
			//get rotatory label
			fxLabel.Label = transform.FindChild("label").GetComponent<UILabel>();
            FXLabels[i] = fxLabel;
        }
    }

    /// <summary>
    /// for coin pickups, score, random labels
    /// </summary>
    static public void SpawnScrollLabel(Vector3 Position, string Text,
        Color? Color, int FontSizeModifier)
    {
        // Scroll labels rise at a fixed speed, with force starting at 1.
        Vector3 labelScale = Vector3.one * 1.5f;
        FXLabel label = SpawnLabel(Position, Text, Color, labelScale);

        if (label != null)
        {
            // With force 1 losing 2 per second, upward motion stops after 0.5 seconds and the
            // label drifts down until its 0.8-second life ends.
            label.Force = 1f;
            float speed = 0.5f;
            label.Velocity = new Vector2(0f, speed);
            label.Label.fontSize = kScrollLabelFontSize + FontSizeModifier;
        }
    }

    /// <summary>
    /// Damage labels take a random small push and a random sideways drift.
    /// </summary>
    static public void SpawnDamageLabel(Vector3 Position, string Text,
            Color Color, float ScaleModifier)
    {
        // The Vector2 converts implicitly to a Vector3 with z 0 when passed as the scale.
        Vector2 labelScale = new Vector2(1f + ScaleModifier, 1f + ScaleModifier);
        FXLabel label = SpawnLabel(Position, Text, Color, labelScale);

        if (label != null)
        {
            // Force from 0.15 to 0.35 reaches zero within 0.075 to 0.175 seconds, so damage labels
            // rise only briefly before sinking.
            label.Force = UnityEngine.Random.Range(0.15f, 0.35f);
            float scale = UnityEngine.Random.Range(3.5f, 5.2f);
            Vector2 velocity = new Vector2()
            {
                x = UnityEngine.Random.Range(-0.1f, 0.1f),
                y = UnityEngine.Random.Range(0.2f, 0.5f)
            };
            // Velocity components are scaled together: y from 0.2 to 0.5 times 3.5 to 5.2 gives
            // 0.7 to 2.6.
            label.Velocity = scale * velocity;
            label.Label.fontSize = kDamageLabelFontSize;
        }
    }

    /// <summary>
    /// Shared label setup; returns null when every label is alive so callers can skip their extra
    /// setup.
    /// </summary>
    static private FXLabel SpawnLabel(Vector3 Position, string Text, Color? Color, Vector3 Scale)
    {
        var label = FXFindDead(FXLabels);

        if (label != null)
        {
            // A null colour keeps whatever colour the pooled label had last.
            if (Color != null)
                label.Label.color = Color.Value;
            label.Label.text = Text;
            label.Transform.localScale = Scale;
            FXRevive(label, Position, kLabelLifeTime);
        }

        return label;
    }

    /// <summary>
    /// Loops to the capacity constant, which equals the array length set in FXInitLabels.
    /// </summary>
    static public void FXUpdateLabels()
    {
        const float forceStep = 2f;

        for (int i = 0; i < kLabelCapacity; i++)
        {
            var label = FXLabels[i];
            if (label.LifeTime > 0f && FXTick(label))
            {
                // Force falls by 2 per second and may go negative.
                label.Force -= Time.deltaTime * forceStep;
                Vector2 velocity = label.Velocity * Time.deltaTime;
                // Only vertical motion is scaled by Force; a negative force reverses it while
                // horizontal drift stays constant.
                velocity.y *= label.Force;
                label.Transform.Translate(velocity);
            }
        }
    }
    #endregion
    #region Splats
    
    /// <summary>
    /// Allocates the splat pool and the sprite variants that SpawnSplat chooses between by index.
    /// </summary>
    static private void FXInitSplats()
    {
        FXSplatSprites = new Sprite[kSplatSpriteCount];
        FXSplats = new FXSplat[kSplatCapacity];
        var splatPrefab = GameResources.GetPrefab(kPathPrefabs + "fxSplat");

        for (int i = 0; i < kSplatCapacity; i++)
        {
            var transform = FXNew(splatPrefab, FXSceneParent);
            FXSplat splat = new FXSplat();
            splat.Transform = transform;
            splat.Renderer = transform.GetComponentInChildren<SpriteRenderer>();
            FXSplats[i] = splat;
		}

        //load sprites
        for (int i = 0; i < kSplatSpriteCount; i++)
        {
            // Variants are loaded by numbered name, 0 through 7.
            Sprite sprite = GameResources.GetSprite(kPathSprites + "fxEnemySplat_" + i);
            FXSplatSprites[i] = sprite;
        }
    }

    /// <summary>
    /// Live splats scroll with the ground and may be freed early by FXMoveOnGround when they pass
    /// the death marker.
    /// </summary>
    static private void FXUpdateSplats()
    {
        for (int i = 0; i < FXSplats.Length; i++)
        {
            var splat = FXSplats[i];
            if (splat.LifeTime > 0f)
            {
                if (FXTick(splat))
                {
                    FXMoveOnGround(splat);
                }
            }
        }
    }

    /// <summary>
    /// Places a tinted splat of the chosen variant with a random spin; it lasts 3 seconds unless
    /// scrolled off first.
    /// </summary>
    static public void SpawnSplat(Vector3 Position, int SpriteIndex, Color Color)
    {
        //restrict access to array
        if (SpriteIndex < 0 || SpriteIndex >= FXSplatSprites.Length)
        {
            Debug.LogError("[FXManager] Sprite index out of range: "
                + SpriteIndex + "/" + FXSplatSprites.Length);
            // An invalid index is logged and replaced with variant 0 rather than throwing.
            SpriteIndex = 0;
        }

        var splat = FXFindDead(FXSplats);

        if (splat != null)
        {
            splat.Renderer.color = Color;
            splat.Renderer.sprite = FXSplatSprites[SpriteIndex];
            // The integer overload of Random.Range is used, so the angle is a whole degree from 0
            // to 359.
            splat.Transform.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360));
            FXRevive(splat, Position, kSplatLifeTime);
        }
    }
    #endregion
    #region DeathEffects

    /// <summary>
    /// The first half of the pool comes from the fxGibs1 prefab and the second half from fxGibs2;
    /// SpawnParticles relies on this split.
    /// </summary>
    static private void FXInitParticles()
    {
        const int capacity = kParticlesCapacity;
        FXDeathParticles = new FXParticles[capacity];
        var gibs1 = GameResources.GetPrefab(kPathPrefabs + "fxGibs1");
        var gibs2 = GameResources.GetPrefab(kPathPrefabs + "fxGibs2");
        const int gibs1Count = capacity / 2;

        for (int i = 0; i < capacity; i++)
        {
            // With capacity 16, entries 0 to 7 use gibs1 and 8 to 15 use gibs2.
            var prefab = i < gibs1Count ? gibs1 : gibs2;
            var transform = FXNew(prefab, FXSceneParent);
            var particles = transform.GetComponentsInChildren<ParticleSystem>();
            var fx = new FXParticles();
            fx.Transform = transform;
            fx.Particles = particles;

            //refresh sorting layers
            for (int j = 0; j < particles.Length; j++)
            {
                var particle = particles[j];
                var renderer = particle.GetComponent<Renderer>();
                // Every particle renderer is moved to the "FX" sorting layer.
                renderer.sortingLayerName = "FX";
            }

            FXDeathParticles[i] = fx;
        }
    }

    /// <summary>
    /// Live particle effects scroll with the ground like splats.
    /// </summary>
    static private void FXUpdateParticles()
    {
        for (int i = 0; i < FXDeathParticles.Length; i++)
        {
            var fx = FXDeathParticles[i];
            if (fx.LifeTime > 0f)
            {
                if (FXTick(fx))
                {
                    FXMoveOnGround(fx);
                }
            }
        }
    }

    /// <summary>
    /// Chooses the gib kind by index and replays each of its particle systems in the given colour.
    /// </summary>
    static public void SpawnParticles(Vector3 Position, int ParticlesIndex, Color Color)
    {
        // Index 0 starts the search at 0 and index 1 at 8; the search runs to the end of the
        // array, so kind 0 can use kind-1 entries when its own half is busy.
        int index = ParticlesIndex * kParticlesCapacity / 2;
        var fx = FXFindDead(FXDeathParticles, index);
        if (fx != null)
        {
            FXRevive(fx, Position, kDeathParticlesLifeTime);
            for (int i = 0; i < fx.Particles.Length; i++)
            {
                var ps = fx.Particles[i];
                // The colour is set on every system before Play, so the burst uses the new colour.
                ps.startColor = Color;
                ps.Play();
            }
        }
    }
    #endregion
}
