/*
 * Moves the camera horizontally in parallax with a target: x is the original x plus the target's x
 * times lag, while y and z stay put. CameraShake runs an iTween shake on the main camera, then
 * puts this transform back to its start position after duration seconds. The gizmo outlines the
 * orthographic view.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour
{

    [System.NonSerialized] private GameObject target;
    [System.NonSerialized] private Transform tarPos;
    [System.NonSerialized] private Vector3 origPos;
    [System.NonSerialized] private Transform _transform;

    /// <summary>
    /// NonSerialized, so the inspector cannot change it; it keeps 0.1 unless code assigns it.
    /// </summary>
    [System.NonSerialized] public float lag = 0.1f;
    [System.NonSerialized] public bool showCamBounds = true;

    void Start()
    {
        _transform = GetComponent<Transform>();
        origPos = _transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            // With origPos.x 0, lag 0.1 and target x 20, the camera sits at x 2.
            float x = origPos.x + tarPos.position.x * lag;
            _transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
    }

    public void SetTarget(GameObject tar)
    {
        target = tar;
        tarPos = tar.GetComponent<Transform>();
    }

    public void CameraShake(float amount, float duration)
    {
        StartCoroutine(CamShake(amount, duration));
    }

    IEnumerator CamShake(float amount, float duration)
    {
        // The shake lasts 0.03 times duration while the wait below lasts the full duration. For
        // example, duration 1 shakes for 0.03 s and restores after 1 s.
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.04f * amount, 0.02f * amount, 0.06f * amount), 0.03f * duration);
        yield return new WaitForSeconds(duration);
        // Restores all three axes. With a target set, x is overwritten again on the next Update.
        _transform.position = origPos;
    }

    void OnDrawGizmos()
    {
        if (showCamBounds)
        {
            Gizmos.color = Color.red;

            // orthographicSize is half the view height, hence the doubling.
            float height = Camera.main.orthographicSize * 2.0f;
            float width = height * Camera.main.aspect;

            Gizmos.DrawWireCube(transform.position, new Vector3(width, height, 0));
        }
    }
}
