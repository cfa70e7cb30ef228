/*
 * Drives a falling bomb that shrinks from scale 8 toward its impact point, turns on its trigger
 * once small, and on touching Ground spawns a pooled Explosion carrying its damage and size before
 * handing itself back to the pool. Movement and shrinking advance only while Game.Clock is
 * unpaused.
 */
using UnityEngine;

public class BombBrigade : MonoBehaviour {

    private Vector3 moveVec;
    private float speed;
    private float force;
    private float timer;
    private float size;
    public float damage;

    private float currScale;
    private float scaleSpeed;

    private Collider2D collider;

    public void SetValues( float _damage, float _speed, float _force, float _explosionSize ){
        speed = _speed;
        damage = _damage;
        force = _force;
        size = _explosionSize;
    }

    /// <summary>
    /// Speed and force are reset here, so values passed to SetValues last only if it runs after the
    /// object is enabled.
    /// </summary>
    void OnEnable() {
        moveVec = new Vector3(0, 1, 0);
        speed = 9;
        force = Random.Range(0.75f, 1.25f);
        timer = 0;
        collider = transform.GetComponent<Collider2D>();
        collider.enabled = false;
        currScale = 8;
        scaleSpeed = 10;
    }
    void Update() {
        if (!Game.Clock.isPaused) {
            timer += Game.Clock.deltaTime;
            // Force falls 3 per second, so starting from 1.0 it reaches zero after about 0.33 s;
            // once it is negative, the translation below changes sign.
            force -= Game.Clock.deltaTime * 3;

            // Scale drops 10 per second from 8, so it passes 0.6 and arms the collider after about
            // 0.74 s.
            float _newScale = currScale - (timer * scaleSpeed);
            transform.localScale = new Vector3(_newScale, _newScale, 0.0f);

            if (_newScale < 0.6) {
                collider.enabled = true;
            }

            transform.Translate(0, -moveVec.y * speed * force * Game.Clock.deltaTime, 0);
        }
    }
    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Ground")) {
            Explosion asset = Game.GetGeneric<Explosion>("Explosion", transform.position, Quaternion.identity);
            asset.SetValues(damage, size);
            Game.TimedGenericPoolDestroy(asset, 1f);
            Game.GenericDead(this, name);
        }
    }
}
