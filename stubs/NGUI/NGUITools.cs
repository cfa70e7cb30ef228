// Stand-in for NGUI's NGUITools: AddChild makes a copy of a prefab (an empty object when there is none) a
// child of the parent, at the parent's origin with no rotation and unit scale.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go;
        if (prefab != null)
        {
            go = Object.Instantiate(prefab, parent.transform);
        }
        else
        {
            go = new GameObject();
            go.transform.SetParent(parent.transform, false);
        }
        Transform t = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        return go;
    }
}
