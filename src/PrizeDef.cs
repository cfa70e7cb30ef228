using UnityEngine;

/// <summary>
/// A prize given by map nodes, game modes, daily logins, the daily dungeon and its fountain. The
/// id is also the prize's index in PrizeData and in MapInfo.prizesCollected.
/// </summary>
public class PrizeDef {

	public int id;
	public PrizeTypes prizeType;
	// The id of the thing won, or the amount for currencies and XP.
	public float prizeValue;
	// How many of an item are given; 1 for everything else.
	public int quantity;
	public string desc;
	public string popupTitle;
	// Score a challenge or minigame run needs to earn this prize when it is one of a node's prizes.
	public int scoreRequired;

	public PrizeDef(int _id, PrizeTypes _prizeType, float _prizeValue, int _quantity = 1, string _desc = "", string _popupTitle = "You Won a Prize!", int _scoreRequired = 0)
	{
		id = _id;
		prizeType = _prizeType;
		prizeValue = _prizeValue;
		quantity = _quantity;
		desc = _desc;
		popupTitle = _popupTitle;
		scoreRequired = _scoreRequired;
	}
}
