/*
 * Holds an inspector-set Sprite array and has no behaviour of its own.
 */
using UnityEngine;

public class EnviroAnimSprite : MonoBehaviour {

    [SerializeField]
    public Sprite[] Sprites;

}
