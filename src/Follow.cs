/*
 * Each frame, places this transform at the assigned object's x plus offsetX and at its y, with z
 * set to 0. offsetX is always 0, because only SetParent writes it.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    private GameObject parent;
    private float offsetX;
    private Transform _transform;

    void Awake()
    {
        _transform = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        if (parent != null)
        {
            _transform.position = new Vector3(parent.transform.position.x + offsetX, parent.transform.position.y);
        }
    }

    public void SetParent(GameObject par)
    {
        parent = par;
        offsetX = 0f;
    }

}
