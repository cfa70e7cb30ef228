/*
 * Drives frame animation for every EnviroAnimSprite under this object, inactive ones included,
 * since GetComponentsInChildren is passed true. Awake pairs each group with a new
 * FXAnimatedSprite, set up by FXManager from the group's parent transform, its SpriteRenderer and
 * its frames. Update then advances all of them through FXManager once per frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimateSectionSprites : MonoBehaviour
{
    [System.NonSerialized]
    private EnviroAnimSprite[] SpriteGroups;
    [System.NonSerialized]
    private List<FXAnimatedSprite> Animations;

    void Awake()
    {
        Animations = new List<FXAnimatedSprite>();
        SpriteGroups = this.gameObject.GetComponentsInChildren<EnviroAnimSprite>(true);
        for (int i = 0; i < SpriteGroups.Length; i++)
        {
            EnviroAnimSprite SpriteGroup = SpriteGroups[i];
            Sprite[] frames = SpriteGroup.Sprites;

            FXAnimatedSprite animObj = new FXAnimatedSprite();

            SpriteRenderer sRend = SpriteGroup.GetComponent<SpriteRenderer>();

            FXManager.FXInitAnimatedSprite(animObj, SpriteGroup.transform.parent, sRend, frames);
            Animations.Add(animObj);
        }
    }

    void Update()
    {
        for (int i = 0; i < Animations.Count; i++)
        {
            FXAnimatedSprite sprite = Animations[i];
            FXManager.FXUpdateAnimatedSprite(sprite);
        }
    }
}
