/*
 * Static cache-and-spawn helper over Unity's Resources API. Each getter sends its asset kind to
 * its own dictionary keyed by path, so a path is loaded once per dictionary and later calls return
 * the stored object. Nothing here removes entries. The Instantiate helpers wrap Object.Instantiate
 * and add optional parenting. LoadAll and InstantiateResource bypass the cache and call Resources
 * directly every time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public static class GameResources
{
    /// <summary>
    /// Each asset kind has a separate cache, so the same path can map to a sprite in one dictionary
    /// and an audio clip in another without collision.
    /// </summary>
    private static Dictionary<string, GameObject> LoadedGameObjects = new Dictionary<string, GameObject>();
    private static Dictionary<string, AudioClip> LoadedClips = new Dictionary<string, AudioClip>();
    private static Dictionary<string, Sprite> LoadedSingleSprites = new Dictionary<string, Sprite>();
    private static Dictionary<string, Sprite[]> LoadedMultipleSprites = new Dictionary<string, Sprite[]>();
    private static Dictionary<string, Component> LoadedComponents = new Dictionary<string, Component>();
    private static Dictionary<string, BattleObject> LoadedEnemies = new Dictionary<string, BattleObject>();

    public static Sprite[] GetSprites(string Path)
    {
        return GetResources<Sprite>(Path, LoadedMultipleSprites);
    }

    public static AudioClip GetClip( string Path )
    {
        return GetResource<AudioClip>(Path, LoadedClips);
    }

    public static BattleObject GetBattleObjectPrefab(string Path)
    {
        return GetResource<BattleObject>(Path, LoadedEnemies);
    }

    public static GameObject GetPrefab(string Path)
    {
        return GetResource<GameObject>(Path, LoadedGameObjects);
    }
    
    public static Sprite GetSprite( string Path )
    {
        return GetResource<Sprite>(Path, LoadedSingleSprites);
    }

    private static T[] GetResources<T>( string Path, Dictionary<string, T[]> Lookup) where T : Object
    {
        T[] items;

        if( !Lookup.TryGetValue( Path, out items ) )
        {
            // A folder with no matching assets yields an empty array, which is cached like any
            // other result.
            items = Lookup[Path] = Resources.LoadAll<T>( Path );
        }

        return items;
    }

    public static T GetComponent<T>( string Path ) where T : Component
    {
        Component value;

        if(!LoadedComponents.TryGetValue(Path, out value))
        {
            // All component types share one dictionary keyed only by path. If a path was first
            // cached for one T, a later call with another T returns that cached value cast with
            // as, giving null when the types differ. A failed load also caches null and is never
            // retried.
            value = Resources.Load(Path,typeof(T)) as T;
            LoadedComponents[Path] = value;
        }

        return value as T;
    }

    private static T GetResource<T>(string Path, Dictionary<string, T> Lookup) where T : Object
    {
        T value;
        if(!Lookup.TryGetValue(Path, out value))
        {
            // A failed load stores null under the key, so TryGetValue finds it on later calls and
            // the cached null is returned without reloading.
            T resource = Resources.Load(Path, typeof(T)) as T;
            Lookup[Path] = resource;
            value = resource;
        }

        return value;
    }

    public static GameObject Instantiate(Object Object, Transform Parent = null)
    {
        return Instantiate(Object, Vector3.zero, Quaternion.identity, Parent);
    }

    public static GameObject Instantiate(Object Object, Vector3 Position, Quaternion Rotation, Transform Parent = null)
    {
        // Expects Object to be a GameObject. Instantiate returns a clone of the same type, so any
        // other input makes this cast null.
        GameObject go = Object.Instantiate( Object, Position, Rotation ) as GameObject;
        // A null Parent places the clone at the scene root; SetParent's default keeps the world
        // Position given above.
        go.transform.SetParent( Parent );
        return go;
    }

    public static Object InstantiateRaw( Object Object, Vector3 Position, Quaternion Rotation )
    {
        return Object.Instantiate( Object, Position, Rotation );
    }

    public static Object InstantiateRaw( Object Object )
    {
        return Object.Instantiate( Object );
    }

    public static T[] LoadAll<T>(string Path) where T : Object
    {
        return Resources.LoadAll<T>(Path);
    }

    public static void Destroy(Object obj)
    {
        Object.Destroy( obj );
    }

    public static T InstantiateResource<T>(string Path) where T : Object
    {
        // No caching here: every call loads through Resources again before cloning at the origin.
        T Obj = Resources.Load<T>(Path);
        return InstantiateRaw(Obj, Vector3.zero, Quaternion.identity) as T;
    }
    
}
