/*
 * A serializable pair of a MonoBehaviour reference and a string name.
 */
using UnityEngine;

[System.Serializable]
public struct CREntry
{
    public MonoBehaviour Target;
    public string Name;
}
