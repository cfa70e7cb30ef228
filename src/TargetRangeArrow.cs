/*
 * An arrow that moves by Velocity each frame and, once its lifetime has passed, calls OnDead and
 * destroys itself. SmoothRotate turns it to a random angle, and Terminate ends it on the next
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetRangeArrow : MonoBehaviour {

	//Magnitude of the value to add to calculate new position
	[System.NonSerialized]
	public Vector3 Velocity;
	[System.NonSerialized]
	public float Lifetime = 10.0f;
	float _LifeTimer;

	public System.Action<TargetRangeArrow> OnDead;
    public bool PassThrough = false;

    void Update ()
	{
		// Uses Time.deltaTime rather than Game.Clock, so it keeps moving and ageing while the game
		// clock is paused.
		_LifeTimer += Time.deltaTime;
		if (_LifeTimer > Lifetime)
		{
			if(OnDead != null)
			{
				OnDead.Invoke(this);
			}
			Object.Destroy(this.gameObject);
			return;
		}

		transform.position += Velocity * Time.deltaTime;

	}

	/// <summary>
	/// Also resets the elapsed time, so the new lifetime counts from now.
	/// </summary>
	public void SetLifetime( float value )
	{
		Lifetime = value;
		_LifeTimer = 0;
	}

    public void SmoothRotate()
    {
        StartCoroutine(SmoothRotateRoutine());
    }

	IEnumerator SmoothRotateRoutine()
	{
		// The int range gives 10 to 99 degrees around z.
		int randomAngle = Random.Range(10, 100);
		
		Quaternion original = transform.rotation;
		Quaternion target = Quaternion.Euler(0, 0, randomAngle);
		// The turn lasts a random 0.3 to 0.8 seconds; time runs from 0 to 1 as the slerp fraction,
		// and the final assignment snaps exactly to the target.
		float delay = Random.Range(0.3f, 0.8f);
		float time = 0f;
	
		while (time < 1f) 
		{
			time += Time.deltaTime / delay;
			
			transform.rotation = Quaternion.Slerp(original, target, time);
			yield return null;
		}

		transform.rotation = target;		
	}

	/// <summary>
	/// A lifetime of 0 means the next Update exceeds it, so OnDead still runs before destruction.
	/// </summary>
	public void Terminate()
	{
		SetLifetime( 0 );
	}

}
