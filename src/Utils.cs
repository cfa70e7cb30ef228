using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shared helpers. The child lookups (FindGO, GetChildLabel, GetChildSprite, GetComponentInChild,
/// GetOrAddComponent) are extension methods, so they are called both as Utils.X(t, ...) and
/// t.X(...), on a Transform or a GameObject.
/// </summary>
public static class Utils
{
    #region CHILD LOOKUPS
    /// <summary>
    /// The direct child with this name, or null.
    /// </summary>
    public static GameObject FindGO(this Transform parent, string name)
    {
        Transform child = parent.Find(name);
        return child != null ? child.gameObject : null;
    }

    public static GameObject FindGO(this GameObject parent, string name)
    {
        return FindGO(parent.transform, name);
    }

    /// <summary>
    /// Component T on the direct child with this name.
    /// </summary>
    public static T GetComponentInChild<T>(this Transform parent, string name) where T : Component
    {
        return FindGO(parent, name).GetComponent<T>();
    }

    public static T GetComponentInChild<T>(this GameObject parent, string name) where T : Component
    {
        return GetComponentInChild<T>(parent.transform, name);
    }

    public static UILabel GetChildLabel(this Transform parent, string name)
    {
        return GetComponentInChild<UILabel>(parent, name);
    }

    public static UILabel GetChildLabel(this GameObject parent, string name)
    {
        return GetComponentInChild<UILabel>(parent.transform, name);
    }

    public static UISprite GetChildSprite(this Transform parent, string name)
    {
        return GetComponentInChild<UISprite>(parent, name);
    }

    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }
    #endregion

    #region TRANSFORMS
    public static void SetActive(this Component c, bool active)
    {
        c.gameObject.SetActive(active);
    }

    public static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }

    /// <summary>
    /// Back to the parent's origin: no offset, no rotation, scale one.
    /// </summary>
    public static void Reset(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static void SetLocalY(Transform t, float y)
    {
        Vector3 pos = t.localPosition;
        pos.y = y;
        t.localPosition = pos;
    }

    /// <summary>
    /// Turns t about z so that its up axis points at the target, for movers that Translate along
    /// Vector3.up.
    /// </summary>
    public static void LookAtOnY(Transform t, Transform target)
    {
        Vector3 dir = target.position - t.position;
        float angle = (float)(System.Math.Atan2(dir.y, dir.x) * 180.0 / System.Math.PI) - 90f;
        t.rotation = Quaternion.Euler(0f, 0f, angle);
    }

    public static bool IsWithinRadiusXY(Vector3 a, Vector3 b, float radius)
    {
        float dx = a.x - b.x;
        float dy = a.y - b.y;
        return dx * dx + dy * dy <= radius * radius;
    }

    public static Vector3 LerpUnClamped(Vector3 a, Vector3 b, float t)
    {
        return a + (b - a) * t;
    }
    #endregion

    #region CAMERA
    // World edges and size of the main camera's view.
    public static float CamToWorldMinX()
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).x;
    }

    public static float CamToWorldMaxX()
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 0f)).x;
    }

    public static float CamToWorldMinY()
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).y;
    }

    public static float CamToWorldMaxY()
    {
        return Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 0f)).y;
    }

    public static float CamWorldWidth()
    {
        return CamToWorldMaxX() - CamToWorldMinX();
    }

    public static float CamWorldHeight()
    {
        return CamToWorldMaxY() - CamToWorldMinY();
    }
    #endregion

    #region RANDOM
    /// <summary>
    /// True with the given percent chance (0 to 100); the roll runs from minRoll to 100.
    /// </summary>
    public static bool RollChance(float chance, float minRoll = 0f)
    {
        return Random.Range(minRoll, 100f) < chance;
    }

    /// <summary>
    /// A random entry of the array.
    /// </summary>
    public static T RandomIndex<T>(T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    /// <summary>
    /// Index of an entry picked with the paired weights; -1 when the weights add up to nothing.
    /// </summary>
    public static int GetWeightedChoiceIndex(int[] choices, int[] weights)
    {
        int total = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            total += weights[i];
        }

        int roll = Random.Range(0, total);
        for (int i = 0; i < choices.Length; i++)
        {
            if (roll < weights[i])
            {
                return i;
            }
            roll -= weights[i];
        }
        return -1;
    }

    /// <summary>
    /// The entry picked with the paired weights; -1 when the weights add up to nothing.
    /// </summary>
    public static int GetWeightedChoice(int[] choices, int[] weights)
    {
        int index = GetWeightedChoiceIndex(choices, weights);
        return index != -1 ? choices[index] : -1;
    }

    /// <summary>
    /// Shuffles in place; the same seed gives the same order.
    /// </summary>
    public static void ShuffleArray<T>(T[] array, int seed)
    {
        System.Random rand = new System.Random(seed);
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = rand.Next(i + 1);
            T temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }
    }
    #endregion

    #region NUMBERS
    /// <summary>
    /// Moves n toward target by a for each call, without passing it.
    /// </summary>
    public static float IncrementTowards(float n, float target, float a)
    {
        if (n == target)
        {
            return n;
        }
        float dir = Mathf.Sign(target - n);
        n += a * dir;
        return (dir == Mathf.Sign(target - n)) ? n : target;
    }

    /// <summary>
    /// Maps value from the range from1..to1 onto from2..to2, without clamping.
    /// </summary>
    public static float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return from2 + (value - from1) * (to2 - from2) / (to1 - from1);
    }
    #endregion

    #region STRINGS
    public static bool IsNullOrEmpty(string s)
    {
        return string.IsNullOrEmpty(s);
    }

    /// <summary>
    /// The number after the last underscore: "Start_2" gives 2.
    /// </summary>
    public static int GetPostfix(string name)
    {
        return int.Parse(name.Substring(name.LastIndexOf('_') + 1));
    }

    /// <summary>
    /// The name before the last underscore: "Start_2" gives "Start".
    /// </summary>
    public static string RemoveUnderscorePostfix(string name)
    {
        int index = name.LastIndexOf('_');
        return index != -1 ? name.Substring(0, index) : name;
    }

    /// <summary>
    /// Hours, minutes and seconds as 00:00:00; hours are not wrapped at a day.
    /// </summary>
    public static string ConvertSecondsToTimeString(float seconds)
    {
        System.TimeSpan span = System.TimeSpan.FromSeconds(seconds);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    /// <summary>
    /// "RRGGBB" or "RRGGBBAA"; alpha is 1 when left out.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = hex.Length >= 8 ? byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber) : (byte)255;
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    // The saved XML's encryption is not reproduced here.
    public static string EncryptString(string text)
    {
        throw new System.NotSupportedException("Utils.EncryptString: the XML encryption is not reproduced here.");
    }

    // The saved XML's encryption is not reproduced here.
    public static string DecryptString(string text)
    {
        throw new System.NotSupportedException("Utils.DecryptString: the XML encryption is not reproduced here.");
    }
    #endregion

    #region ARRAYS
    public static void AllocOrClear<T>(ref List<T> list)
    {
        if (list == null)
        {
            list = new List<T>();
        }
        else
        {
            list.Clear();
        }
    }

    /// <summary>
    /// The row of a data table whose slot index is the id, or null with a warning naming the kind
    /// of row; id -1 means none and is not warned of.
    /// </summary>
    public static T GetByID<T>(T[] rows, int id, string kind) where T : class
    {
        if (id >= 0 && id < rows.Length && rows[id] != null)
        {
            return rows[id];
        }

        if (id != -1)
        {
            Debug.LogWarning("That " + kind + " doesn't exist .. Id: " + id);
        }
        return null;
    }

    public static T[] GetArrayCopy<T>(T[] array)
    {
        T[] copy = new T[array.Length];
        System.Array.Copy(array, copy, array.Length);
        return copy;
    }

    /// <summary>
    /// The value stored under key, or the type's default when the key is missing.
    /// </summary>
    public static TValue ValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
    {
        TValue value;
        dictionary.TryGetValue(key, out value);
        return value;
    }

    public static bool AreEqual(byte[] a, byte[] b)
    {
        if (a.Length != b.Length)
        {
            return false;
        }
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region ENGINE ASSETS
    /// <summary>
    /// How many times the current state of the layer has played through.
    /// </summary>
    public static int GetNumTimesPlayed(Animator animator, int layer)
    {
        return (int)animator.GetCurrentAnimatorStateInfo(layer).normalizedTime;
    }

    /// <summary>
    /// Cuts the named atlas sprite out of the atlas texture as a Sprite (NGUI counts y from the
    /// top, Sprite.Create from the bottom).
    /// </summary>
    public static Sprite ExtractSpriteFromAtlas(UIAtlas atlas, string spriteName)
    {
        UISpriteData data = atlas.GetSprite(spriteName);
        Texture2D texture = (Texture2D)atlas.texture;
        Rect rect = new Rect(data.x, texture.height - data.y - data.height, data.width, data.height);
        return Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f));
    }
    #endregion
}
