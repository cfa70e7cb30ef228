// Stand-in for the iTween plug-in: ShakePosition shakes an object's position for a time, by a random offset
// of up to "amount" on each axis that shrinks to nothing, then leaves it where it would be unshaken.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount;
    float time;
    float elapsed;
    Vector3 offset;

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.AddComponent<iTween>();
        shake.amount = amount;
        shake.time = time;
    }

    void Update()
    {
        transform.position -= offset;
        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            offset = Vector3.zero;
            Destroy(this);
            return;
        }
        float strength = 1f - elapsed / time;
        offset = new Vector3(
            Random.Range(-amount.x, amount.x) * strength,
            Random.Range(-amount.y, amount.y) * strength,
            Random.Range(-amount.z, amount.z) * strength);
        transform.position += offset;
    }
}
