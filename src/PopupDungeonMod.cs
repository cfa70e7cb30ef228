/*
 * Shows a dungeon's active rule modifiers in up to four labeled slots. Initialize must run first
 * to cache the slot labels. SetContent then hides every slot and refills the slots in rule order,
 * tinting rules in the current set yellow.
 */
using UnityEngine;

public class PopupDungeonMod : MonoBehaviour {
	const int kNumModifiers = 4;
	UILabel[] labelDescs;
	
	//--------------
	// Public
	//--------------
	public void Initialize() {
		Transform container = transform.FindChild("container");
		Transform parentMod = container.FindChild("parentMod");
		
		labelDescs = new UILabel[kNumModifiers];
		for (int i = 0; i < kNumModifiers; i++) {
			Transform modTransform = parentMod.FindChild("mod" + i);
			UILabel labelDesc = modTransform.GetComponentInChild<UILabel>("labelDesc");
			labelDescs[i] = labelDesc;
		}
	}
	
	public void SetContent(DailyDungeonDef dungeon) {
		for (int i = 0; i < kNumModifiers; i++) {
			labelDescs[i].transform.parent.gameObject.SetActive(false);
		}
		
		int[] fullRuleSet = dungeon.GetAllRules();
		
		// i walks every rule flag while j counts filled slots. So flags [0,1,0,1,1,1,1] fill the
		// slots with rules 1, 3, 4 and 5, and rule 6 is dropped.
		for (int i = 0, j = 0; i < fullRuleSet.Length && j < kNumModifiers; i++) {
			int active = fullRuleSet[i];
			
			if (active == 1) {
				string desc = GameDetails.conditionsText[i];
				string name = ((ModeRules) i).ToString();
				
				UILabel label = labelDescs[j];
				label.transform.parent.gameObject.SetActive(true);
				label.text = desc;
				
				bool isInCurSet = dungeon.IsRuleInCurrentSet(i);
				label.color = isInCurSet ? Color.yellow : Color.white;
				j++;
			}
		}
	}
}
