/*
 * Holds one achievement. Its goal and reward are each packed as a three-int array of type, ID and
 * quantity, read through the Get methods and overwritten in place by SetGoal and SetReward, with
 * separate store IDs for each mobile platform.
 */
using UnityEngine;

public class AchievementDef {
	public int id;
	public string name;
	public string desc;
	
	//Goal type, Goal ID, Quantity
	int[] goal;
	//Reward Type, Reward ID, Quantity
	int[] reward;

	public string iconName;
    public string achievementId_IOS;
    public string achievementId_Android;
	public bool enabled;
	
	/// <summary>
	/// Goal and reward start as {-1,-1,-1} until SetGoal and SetReward fill them.
	/// </summary>
	public AchievementDef()
	{
		id = -1;
		name = "Name";
		desc = "Desc";
		
		goal = new int[]{-1,-1,-1};
		reward = new int[]{-1,-1,-1};
		
		iconName = "";
		enabled = true;
	}
	
	public int GetGoalType()
	{
		return goal[0];
	}
	public int GetGoalID()
	{
		return goal[1];
	}
	public int GetGoalQuantity()
	{
		return goal[2];
	}

    public int GetRewardType()
	{
		return reward[0];
	}
	public int GetRewardID()
	{
		return reward[1];
	}
	public int GetRewardQuantity()
	{
		return reward[2];
	}

    /// <summary>
    /// Any platform other than iPhone or Android, such as the editor, gets the iOS ID.
    /// </summary>
    public string GetAchievementId()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer: return achievementId_IOS;
            case RuntimePlatform.Android: return achievementId_Android;
            default: return achievementId_IOS;
        }
    }

	public void SetGoal(int type, int id, int quantity)
	{
		goal[0] = type;
		goal[1] = id;
		goal[2] = quantity;
	}
	
	public void SetReward(int type, int rewardId, int quantity)
	{
		reward[0] = type;
		reward[1] = rewardId;
		reward[2] = quantity;
	}
	
}
