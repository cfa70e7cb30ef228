/*
 * Level-up popup that pauses the game clock when it starts; ButtonLevelUpClose resumes it.
 */
using UnityEngine;

public class PopupLevelUp : NGUIPopup {

	
	public override void Awake () {
		base.Awake();
	}
	
	public override void Start() {
		base.Start();
		Game.Clock.Pause();
	}
	
	
}
