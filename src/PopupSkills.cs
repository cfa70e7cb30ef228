/*
 * Shows the skill tree popup: a grid of skill icons, a details panel for the selected skill, the
 * skill-point count and a respec button. Start closes the popup when there is no current player.
 * Otherwise it builds the grid and, if Game.SkillM finds a skill over its limit, forces a free
 * respec. gridIcons is built index for index from skillData.sortedList, and selectedID is a
 * position in that list rather than a skill id. SetContentsDelayed rebuilds the grid one frame
 * late, after clearing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PopupSkills : NGUIPopup
{
	UIGrid grid;
	public List<GameObject> gridIcons = new List<GameObject>();
	UILabel labelRespec;
	UISprite buttonRespec;
	[HideInInspector]
	public UILabel labelSkillPoints;
	
	CmpSkillInfo cmpSkillInfo;
	UIScrollView scrollView;

	/// <summary>
	/// The grid index of the selected icon; SetSelectedIcon sets it by matching a skill id.
	/// </summary>
	public int selectedID;
	
	public override void Awake()
	{
		base.Awake();
		scrollView = transform.FindChild("containerSkills").GetComponent<UIScrollView>();
		grid = transform.FindChild("containerSkills").FindChild("panelGrid").GetComponent<UIGrid>();
		cmpSkillInfo = transform.FindChild("containerInfo").FindChild("cmpSkillInfo").GetComponent<CmpSkillInfo>();
		labelSkillPoints = transform.FindChild("containerSkillPoints").FindChild("labelSkillPoints").GetComponent<UILabel>();
		transform.FindChild("containerSkillPoints").FindChild("buttonRespec").GetComponent<ButtonRespec>().SetContents(this);
		labelRespec = transform.FindChild("containerSkillPoints").FindChild("buttonRespec").FindChild("labelButton").GetComponent<UILabel>();
		buttonRespec = transform.FindChild("containerSkillPoints").FindChild("buttonRespec").GetComponent<UISprite>();
	}

	// Use this for initialization
	public override void Start () {
		base.Start();
		if (Game.PlayerM.CurPlayer != null)
		{
			SetContents();
			UpdateSkillInformation(Game.SkillM.GetSkillById(0));
			if (Game.SkillM.CheckIfSkillsExceeed())
			{
				// Both buttons of the confirmation run the same callback, so dismissing it still
				// respecs the skills and closes the popup.
				Game.PopupM.CreateConfirmation(new object[] {"Error", "A skill has more points than it should, your skills have been reset at no cost"}, true,
					TooManySkillsCallback, TooManySkillsCallback);
			}	
		}
		else
		{	
			Game.PopupM.RemoveActivePopup();
		}
	}
	void TooManySkillsCallback()
	{
		// A respec at no cost, then the popup is closed rather than redrawn.
		Game.SkillM.RespecSkills(-1, true);
		Game.PopupM.RemoveActivePopup();
	}

	public void SetContents()
	{
		UpdateRespec();
		Populate(Game.SkillM.skillData.sortedList);
		// The first entry of skillData.skillData is selected and shown, whatever the sorted order
		// is.
		SetSelectedIcon(Game.SkillM.skillData.skillData[0].id);
		UpdateSkillInformation(Game.SkillM.skillData.skillData[0]);

	}
	public void SetContentsDelayed()
	{
		StartCoroutine(Delay());
	}

	public void UpdateSkillInformation(SkillDef skill)
	{
		cmpSkillInfo.SetContents(skill, this);
		labelSkillPoints.text = Game.PlayerM.CurPlayer.skillPoints.ToString();
		// The point count turns red at zero.
		labelSkillPoints.color = Game.PlayerM.CurPlayer.skillPoints > 0 ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
	}
	
	void Populate(List<SkillDef> skills)
	{
		ClearList();

		for (int s = 0; s < skills.Count; s++)
		{
			// Each skill gets a new cmpSkillIcon prefab under the grid, then the grid is
			// repositioned and the scroll view reset.
			GameObject go = NGUITools.AddChild(grid.transform.gameObject, Resources.Load("UI/Cmps/cmpSkillIcon") as GameObject);
			go.GetComponent<CmpSkillIcon>().SetContents(skills[s],this);
			gridIcons.Add(go.gameObject);
		}
		grid.repositionNow = true;
		grid.Reposition();
		scrollView.ResetPosition();
	}

	public void SetSelectedIcon(int id)
	{
		for (int i = 0; i < gridIcons.Count; i++)
		{
			CmpSkillIcon cmpSkillIcon = gridIcons[i].GetComponent<CmpSkillIcon>();
			if (cmpSkillIcon.id == id)
			{
				selectedID = i;
				cmpSkillIcon.SetSelect(true);
			}
			else
			{
				cmpSkillIcon.SetSelect(false);
			}
		}
	}
	/// <summary>
	/// Reuses the existing icons and depends on gridIcons and sortedList still lining up index for
	/// index.
	/// </summary>
	public void UpdateUnlockedSkills()
	{
		for (int i = 0; i < gridIcons.Count; i++)
		{
			gridIcons[i].GetComponent<CmpSkillIcon>().SetContents(Game.SkillM.skillData.sortedList[i], this);
		}
	}
	public void UpdateSelectedIcon()
	{
		gridIcons[selectedID].GetComponent<CmpSkillIcon>().SetContents(Game.SkillM.skillData.sortedList[selectedID], this);
	}

	public void ClearList()
	{
		if (gridIcons.Count > 0)
		{
			for (int i = 0; i < gridIcons.Count; i++)
			{
				Destroy(gridIcons[i]);
			}
		}
		
		gridIcons = new List<GameObject>();
	}
	
	public void UpdateRespec()
	{
		// The label turns red when gold is below the cost, and the button is hidden when the cost
		// is 0.
		labelRespec.text = Game.SkillM.GetRespecCost().ToString();
		labelRespec.color = Game.PlayerM.CurPlayer.CurrencyGold >= Game.SkillM.GetRespecCost() ? Color.white : GameDetails.GetColor(E.Colors.DamageRed);
		buttonRespec.gameObject.SetActive(Game.SkillM.GetRespecCost() > 0);
	}


	IEnumerator Delay()
	{
		// Clears the grid and waits for the end of the frame, so the destroyed icons have left the
		// grid before Populate and Reposition run again.
		ClearList();		
		yield return new WaitForEndOfFrame();

		UpdateRespec();
		Populate(Game.SkillM.skillData.sortedList);
		SetSelectedIcon(Game.SkillM.skillData.skillData[0].id);
		UpdateSkillInformation(Game.SkillM.skillData.skillData[0]);
		
	}
}
