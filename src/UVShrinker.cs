/*
 * Plays a circle-transition effect by scaling a material's main texture while following the
 * player. ShinkTex is a coroutine, and Reset puts the material, the object and the parent camera's
 * depth back.
 */
using UnityEngine;
using System.Collections;

public class UVShrinker : MonoBehaviour 
{
	public float speed = 1;
	float accel;
	float currAccel;
	
	Material circleMat;
	MeshRenderer renderer;
	Camera camera;
	
	void Awake()
	{
		circleMat = GetComponent<MeshRenderer>().material;
		camera = gameObject.GetComponentInParent<Camera>();
	}
	
	/// <summary>
	/// Each frame the tiling grows by Step, and the offset moves by half of Step so the texture
	/// scales about its centre; a tiling of 2 gives an offset of -0.5. currAccel starts at 0, so
	/// growth starts from zero and then speeds up. The loop stops once the tiling exceeds size.
	/// </summary>
	public IEnumerator ShinkTex(Color color, float accel, float size)
	{
		currAccel = 0f;
		
		float Tiling = 1f;
		float Offset = 0f;
		transform.localRotation = Quaternion.identity;
		bool StillShrinking = true;
		
		// The parent camera is raised to depth 0 for the effect, and Reset lowers it to -1.
		camera.depth = 0f;

		while(StillShrinking)
		{
			Vector3 posOld = Game.PlayerM.goPlayer.transform.position;

			// The effect follows 3.5 units below the player at a fixed z of 0.3.
			Vector3 pos = new Vector3(posOld.x, posOld.y - 3.5f, 0.3f);
			
			float Step = Game.Clock.deltaTime * speed * currAccel;

			Tiling += Step;
			Offset -= Step * 0.5f;
			
			circleMat.SetTextureScale("_MainTex", new Vector2(Tiling, Tiling));
			circleMat.SetTextureOffset("_MainTex", new Vector2(Offset, Offset));
			
			circleMat.SetColor("_Emission", color);
			circleMat.SetColor("_Color", color);

			transform.localPosition = pos;
			currAccel += accel * Game.Clock.deltaTime;
			if(Tiling > size)
				StillShrinking = false;
			
			yield return null;
		}

		yield return null;
	}
	
	public void Reset()
	{
		circleMat.SetTextureScale("_MainTex", new Vector2(1f, 1f));
		circleMat.SetTextureOffset("_MainTex", new Vector2(0, 0));
		transform.gameObject.SetActive(false);
		gameObject.GetComponentInParent<Camera>().depth = -1;
	}
}
