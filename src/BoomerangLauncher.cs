/*
 * Flies a boomerang through a queue of waypoints built from destinationsBig and then back to
 * startPos, damaging enemies it touches with a random roll taken from a use-item definition.
 * OnEnable resets its state and waypoints, then starts ThrowBoomerang. Each frame that coroutine
 * turns toward the head of the queue, moves forward, and dequeues a point once it is within one
 * unit. When the queue is empty the object goes back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class BoomerangLauncher : MonoBehaviour {

    private float accel = 0.1f;
    public float maxAccel = 7.4f;

    public bool isEpic;

    public float gizmoSize = 0.4f;

    public Vector3[] destinationsBig;

    Vector3 startPos;

    Vector2 dir;
    Vector2 dist;

	private float curAccel;

    Vector3 velocity;

    public float distMod;

    public Queue<Vector3> dests;

    private Transform _Transform;

    Vector3 curDest;

    private UseItemDef useItem;

    void Awake() {
		
        // isEpic picks which use-item entry supplies the damage range, and OnTriggerEnter2D also
        // uses it to choose the damage type.
        useItem = isEpic ? Game.UseItemM.useItemData.useItemData[60] : Game.UseItemM.useItemData.useItemData[51];
		
		_Transform = transform;
    }

    void OnEnable() {
        accel = 0.1f;
        curAccel = 0;
        maxAccel = 7.4f;
	
        distMod = 0;

        _Transform.position = startPos;

        SetPositions();
        StartCoroutine(ThrowBoomerang());
    }

    public void SetPositions() {
        // OnEnable zeroes distMod just before calling this, so there randomY is 0. All middle
        // waypoints share one offset, while the first and last are kept unchanged.
        float randomY = Random.Range(0, distMod);
        dests = new Queue<Vector3>();

        for (int i = 0; i < destinationsBig.Length; i++) {
            Vector3 dest;

            if (i == 0 || i == destinationsBig.Length - 1) {
                dest = destinationsBig[i];

            } else {
                dest = new Vector3(destinationsBig[i].x, destinationsBig[i].y + randomY, startPos.z);
            }

            dests.Enqueue(dest);

        }
        // Ending the queue on startPos sends the boomerang back to where it began.
        dests.Enqueue(startPos);
    }

    IEnumerator ThrowBoomerang() {
        curDest = dests.Peek();
        while (dests.Count != 0) {
            Vector3 dist = new Vector3(curDest.x, curDest.y, 0) - new Vector3(_Transform.position.x, _Transform.position.y, 0);
            dir = dist.normalized;
            _Transform.up = dir;
            float absDist = dist.magnitude;

            if (absDist < 1) {
                dests.Dequeue();
                if (dests.Count > 0) {
                    curDest = dests.Peek();
                }
            }
            // Movement follows transform.up, which was just aimed at the waypoint, at maxAccel
            // units per second, 7.4 after OnEnable.
            velocity = Vector3.up * maxAccel * Game.Clock.deltaTime;
            _Transform.Translate(velocity);
            yield return null;
        }
        Game.GenericDead(this, name);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Enemy")) {
            Enemy e = Game.GetMappedEnemy(other.gameObject);
            if (e == null)
                return;
            float damage = Random.Range(useItem.values[1], useItem.values[2]);
            if (isEpic) {
                e.TakeDamage(damage, (int)E.DamageType.Magic, -1, true, false);
            } else {
                e.TakeDamage(damage, 0, -1, true, false);
            }
        }
    }
}
