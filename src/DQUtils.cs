/*
 * Static helpers: array sum, scale and add extensions, world-to-NGUI conversion, coroutines that
 * animate scale, alpha and sprite names on game-clock time, a sprite dimmer, random Vector3
 * jitter, and per-frame ground scrolling. The coroutines take object arrays and cast by position,
 * so callers must pass exactly the listed types, such as a boxed float and not an int, or the cast
 * throws.
 */
using UnityEngine;
using System.Collections;
using System;

public static class DQUtils {

    public static int Sum(this int[] array)
    {
        int sum = 0;
        for (int i = 0; i < array.Length; ++i)
            sum += array[i];
        return sum;
    }

    public static float Sum(this float[] array)
    {
        float sum = 0;
        for (int i = 0; i < array.Length; ++i)
            sum += array[i];
        return sum;
    }

    public static void Mult(this int[] array, float val)
    {
        for (int i = 0; i < array.Length; ++i)
        {
            // val is rounded first, so 1.5 becomes 2 and [3,4] becomes [6,8] in place.
            array[i] *= Mathf.RoundToInt(val);
        }
    }

    public static void Add(this int[] array, int val)
    {
        for (int i = 0; i < array.Length; ++i)
        {
            array[i] += val;
        }
    }
    #region HELPER METHOD's
    public static Vector3 WorldToNGUI(Vector3 pos)
    {
        // Maps through viewport space from the main camera to the NGUI camera.
        pos = Camera.main.WorldToViewportPoint(pos);
        pos = Game.UI.uiCamera.ViewportToWorldPoint(pos);
        return pos;
    }

    #endregion

    #region HELPER COROUTINE'S
    public static IEnumerator ScaleBounce(params object[] parms)
    {
        // Expects a Transform, then the scale amount, grow time and shrink time as floats.
        Transform trans = (Transform)parms[0];
        float scale = (float)parms[1];
        float growTime = (float)parms[2];
        float shrinkTime = (float)parms[3];

        // Scale up to 1+scale
        float t = 0f;
        // t can overshoot 1 on the last step, so the peak is slightly above 1+scale. The shrink
        // loop can likewise end slightly below scale 1.
        while (t < 1f)
        {
            t += Game.Clock.deltaTime / growTime;
            trans.localScale = new Vector3(1f+scale*t, 1f + scale * t, 1f + scale * t);
            yield return null;
        }

        // Scale back to one
        while (t > 0f)
        {
            t -= Game.Clock.deltaTime / shrinkTime;
            trans.transform.localScale = new Vector3(1f + scale * t, 1f + scale * t, 1f + scale * t);
            yield return null;
        }
    }

    public static IEnumerator FlashWidgetAlpha(params object[] parms)
    {
        // Expects a UISprite and the seconds taken by each half of the flash.
        UISprite sprite = (UISprite)parms[0];
        float rate = (float)parms[1];
        float t = 0.0f;
        while (t < 1)
        {
            t += Game.Clock.deltaTime / rate;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, t);
            yield return null;
        }

        while (t > 0)
        {
            t -= Game.Clock.deltaTime / rate;
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, t);
            yield return null;
        }
    }

    /// <summary>
    /// Expects the sprite, the name restored at the end, the temporary name shown first, and the
    /// hold time in seconds as a float.
    /// </summary>
    public static IEnumerator SwapSprite(object[] parms)
    {
        ((UISprite)parms[0]).spriteName = (string) parms[2];
        yield return new WaitForSeconds((float)parms[3]);
        ((UISprite)parms[0]).spriteName = (string)parms[1];
    }

    public static IEnumerator FadeOut(object[] parms)
    {
        float t = 1f;
        while(t > 0f)
        {
            // Expects a UIWidget and the fade duration in seconds; alpha can end slightly below
            // zero.
            t -= Game.Clock.deltaTime / ((float)parms[1]);
            (parms[0] as UIWidget).alpha = t;
            yield return null;
        }
    }

    #endregion

    #region HELPER EXTENSIONS

    public static void DimSprite(this UISprite sprite)
    {
        Color col = sprite.color;
        // Scales RGB and keeps alpha. Repeated calls compound, giving 0.4, then 0.16.
        col.r *= 0.4f;
        col.g *= 0.4f;
        col.b *= 0.4f;
        sprite.color = col;
    }

    #endregion

    #region Vector3 EXTENSIONS
    public static Vector3 RandXY(this Vector3 v, float minX, float maxX, float minY, float maxY)
    {
        // Both bounds are distances from the current value. With x 5, minX 1 and maxX 2, the
        // result lies in [4, 7]. Since v is a copy, the caller must use the return value.
        v.x = UnityEngine.Random.Range(v.x - minX, v.x + maxX);
        v.y = UnityEngine.Random.Range(v.y - minY, v.y + maxY);
        return v;
    }
    public static Vector3 RandXY(this Vector3 v, float amount)
    {
        v.x = UnityEngine.Random.Range(v.x - amount, v.x + amount);
        v.y = UnityEngine.Random.Range(v.y - amount, v.y + amount);
        return v;
    }

    public static Vector3 RandX(this Vector3 v, float minX, float maxX)
    {
        v.x = UnityEngine.Random.Range(v.x - minX, v.x + maxX);
        return v;
    }
    public static Vector3 RandX(this Vector3 v, float amount)
    {
        v.x = UnityEngine.Random.Range(v.x - amount, v.x + amount);
        return v;
    }

    public static Vector3 RandY(this Vector3 v, float minY, float maxY)
    {
        v.y = UnityEngine.Random.Range(v.y - minY, v.y + maxY);
        return v;
    }
    public static Vector3 RandY(this Vector3 v, float amount)
    {
        v.y = UnityEngine.Random.Range(v.y - amount, v.y + amount);
        return v;
    }
    #endregion

    #region SPAWNING / POOLING UTILS
    /// <summary>
    /// Scrolls down by the player's relative speed when that mode is on. Once the object reaches
    /// dummyDeath's height it hands the component to the pool and returns false.
    /// </summary>
    public static bool StayOnGround_PoolGeneric(Transform t, Component c, string PoolEntryName)
    {
        bool alive = true;
        if (Game.PlayerM.useRelativeSpeed)
        {
            t.Translate(Vector3.down * Game.PlayerM.RelativeSpeed * Game.Clock.deltaTime);
        }

        if (t.position.y <= Game.dummyDeath.position.y)
        {
            alive = false;
            Game.GenericDead(c, PoolEntryName);
        }

        return alive;
    }
    /// <summary>
    /// Same movement and height test without pooling; the caller must handle a false result.
    /// </summary>
    public static bool StayOnGround(Transform transform)
    {
        bool alive = true;
        if (Game.PlayerM.useRelativeSpeed)
        {
            transform.Translate(Vector3.down * Game.PlayerM.RelativeSpeed * Game.Clock.deltaTime);
        }

        if (transform.position.y <= Game.dummyDeath.position.y)
        {
            alive = false;
        }

        return alive;
    }

    #endregion
}
