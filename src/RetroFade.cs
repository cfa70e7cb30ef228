/*
 * Fades a UISprite's alpha in or out in coarse steps. Each frame the alpha moves by the game
 * clock's delta times speed times an acceleration that keeps growing. The sprite colour changes
 * only after the accumulated change passes stepSize, and once more at the end. isFading is true
 * while the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class RetroFade : MonoBehaviour {
	public bool isFading;
	public float speed = 0.1f;
	
	float accel = 0;
	UISprite sprite;

	
	void Awake() {
		this.sprite = GetComponent<UISprite>();
	}
	
	public void StartFade(float accel, float stepSize, float dir, Color color) {
		StartCoroutine(Fade(accel,stepSize,dir,color));
	}

	IEnumerator Fade(float accel, float stepSize, float dir, Color color) {
		isFading = true;
		
		float currAccel = accel;
		// A dir of 1 fades in from 0, -1 fades out from full alpha, and dir also sets the sign of
		// each step.
		float currAlpha = (dir == 1) ? 0.0f : 1.0f;
		float currStep = 0.0f;
		bool fading = true;
		bool lastIter = false;
		while (fading)
		{
			//speed effect
			if (!lastIter) {
				float Step = Game.Clock.deltaTime * this.speed * currAccel * dir;
				currAlpha += Step;
				currStep += Mathf.Abs(Step);
				currAccel += accel * Game.Clock.deltaTime;
			}
			if (currStep > stepSize || lastIter) {
				Color c = new Color(color.r,color.g,color.b,currAlpha);
				this.sprite.color = c;
				currStep = 0;
			}
			
			//break when complete
			if (lastIter) {
				// After the final colour is applied, the loop yields and stops, with alpha clamped
				// to exactly 0 or 1.
				fading = false;
				yield return null;
			}
			
			if (dir == 1) {
				if (currAlpha > 1) {
					lastIter = true;
					currAlpha = 1;
				} 
			} else {
				if (currAlpha < 0) {
					lastIter = true;
					currAlpha = 0;
				}
			}
			yield return null;
		}
		
		isFading = false;
	}
}
