/*
 * Stretches an object that has a UIWidget to the screen size in pixels on start.
 */
using UnityEngine;

public class ScaleToScreenNGUI : MonoBehaviour {
	void Start () {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) {
			transform.localScale = new Vector2(Screen.width, Screen.height);
		}
	}
}
