/*
 * Mirrors sourceRenderer's sprite onto this object's SpriteRenderer every frame, and does nothing
 * while no source is assigned.
 */
using UnityEngine;

public class CopySprite : MonoBehaviour
{
    public SpriteRenderer sourceRenderer;
    private SpriteRenderer myRenderer;

    void Awake()
    {
        myRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (sourceRenderer != null)
        {
            myRenderer.sprite = sourceRenderer.sprite;
        }
    }
}
