/*
 * Fills two parallel labels in the stats popup, names on one and values on the other, with one
 * line for each entry of GameDetails.statsOverallText. The entry index is cast to E.StatsOverall
 * to choose a format. FurthestLevel is shown as an areaText name, TotalDashTime as a time string
 * converted from seconds, and everything else as a rounded number.
 */
using UnityEngine;

public class PopupStats : NGUIPopup
{
	UILabel labelOverall;
	UILabel labelOverallVals;

	public override void Awake()
	{
		base.Awake();
		labelOverall = transform.FindChild("containerStats").FindChild("labelStatsOverall").GetComponent<UILabel>();
		labelOverallVals = transform.FindChild("containerStats").FindChild("labelStatsOverallValues").GetComponent<UILabel>();
	}

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		
		string statsOverallText = string.Empty;
		string statsOverallValues = string.Empty;

		for (int i = 0; i < GameDetails.statsOverallText.Length; i++)
		{
			statsOverallText += GameDetails.statsOverallText[i] + "\n";

			switch((E.StatsOverall)i)
			{
				case E.StatsOverall.FurthestLevel:
					// The stored value is used as an index into areaText.
					statsOverallValues += GameDetails.areaText[(int)Game.PlayerM.CurPlayer.statsOverall[i]] + "\n";
				break;
				case E.StatsOverall.TotalDashTime:
					statsOverallValues += Utils.ConvertSecondsToTimeString( Game.PlayerM.CurPlayer.statsOverall[i] )+ "\n";
				break;
				default:
				statsOverallValues += Mathf.RoundToInt( Game.PlayerM.CurPlayer.statsOverall[i] ) + "\n";
				break;
			}
		}
		
		
		labelOverall.text = statsOverallText;
		labelOverallVals.text = statsOverallValues;
	}
}
