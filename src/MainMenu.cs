/*
 * Main menu panel that finds three slot buttons, button1 to button3 under containerButtons, shows
 * the version label, and refreshes every slot's progress on each Init so changes such as an erased
 * character appear.
 */
using UnityEngine;

public class MainMenu : Panel {
	
	
	private UILabel labelVersion;
	
	ButtonSelectPlayer[] slotButtons = new ButtonSelectPlayer[3];

	public override void Awake () {
		base.Awake();
		labelVersion = transform.FindChild("labelVersion").GetComponent<UILabel>();
	
		// Child names start at 1, so slotButtons[i] is button(i+1).
		for (int i = 0; i < slotButtons.Length; i++) {
			slotButtons[i] = transform.FindChild("containerButtons").FindChild("button" + (i+1)).GetComponent<ButtonSelectPlayer>();
		}
	}
	
	void Start() {
		labelVersion.text = "v" + GameDetails.CurrentVersion.ToString();
	}
	
	override public void Init(Context ctx = null) {
		gameObject.SetActive(true);
		for (int i = 0; i < slotButtons.Length; i++) {
			slotButtons[i].SetProgress();
		}
	}
	
	override public void Hide() {
		gameObject.SetActive(false);
	}
	
	
}
