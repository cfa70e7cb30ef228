/*
 * A map node button, bound by the inspector-set nodeID to a MapNodeDef that Start looks up.
 * Clicking an unlocked node makes it the player's current node and runs its action. Clicking a
 * locked node shows its two-part locked text. SetStatus draws the node from its definition's
 * status and lock flags.
 */
using UnityEngine;

public class ButtonNode : ButtonNGUI
{
	public int nodeID;
	MapNodeDef nodeDef;

	UILabel labelStatus;
	UISprite spriteIcon;
		
	// Use this for initialization
	public override void Awake () 
	{
		base.Awake();
		spriteIcon = GetComponent<UISprite>();
		labelStatus = transform.FindChild("labelStatus").GetComponent<UILabel>();
	}

	void Start()
	{
		nodeDef = Game.MapM.GetMapNodeByID(nodeID);
		labelStatus.gameObject.SetActive(GameDetails.isDebug);
		SetStatus();
	}

	public override void OnClick()
	{
		if(nodeDef.GetIsUnlocked())
		{
			base.OnClick();
			Game.PlayerM.CurPlayer.MapInfo.CurNode = nodeDef.id;

			Game.MapM.DoNodeAction(nodeDef);
		}
		else
		{
			Game.PopupM.CreateConfirmation(new object[] {nodeDef.lockedText[0],nodeDef.lockedText[1]}, true);
		}
	}
		
	public void SetStatus()
	{
		// Does nothing before Start has resolved nodeDef.
		if(nodeDef != null)
		{
			gameObject.SetActive(nodeDef.enabled);
			spriteIcon.alpha = 1f;
			// When spriteChanges is set, the status is appended and capped at 2, so status 4 gives
			// "_2". Battle nodes at status 6 or above use "_6" either way.
			spriteIcon.spriteName = nodeDef.spriteName + (nodeDef.spriteChanges ? "_" + Mathf.Min(nodeDef.GetStatus(), 2).ToString() : string.Empty);
			spriteIcon.spriteName = (nodeDef.nodeType == E.NodeType.Battle && nodeDef.GetStatus() >= 6) ? nodeDef.spriteName + "_6" : spriteIcon.spriteName;
			spriteIcon.color = nodeDef.GetIsUnlocked() ? Color.white : new Color(.3f,.3f,.3f);
	
			labelStatus.text = "Status: " + nodeDef.GetStatus().ToString();
			labelStatus.text = nodeDef.GetIsUnlocked() ? labelStatus.text : "Locked";
			labelStatus.gameObject.SetActive(GameDetails.isDebug);
	
			// The hidden check runs after the secret check, so a locked node flagged both ways
			// ends up fully transparent.
			if(nodeDef.isSecret && !nodeDef.GetIsUnlocked())
			{
				spriteIcon.alpha = .5f;
				labelStatus.text = "secret";
			}
			if(nodeDef.isHidden && !nodeDef.GetIsUnlocked())
			{
				spriteIcon.alpha = 0f;
				labelStatus.text = "hidden";
			}
		}
	}
}
