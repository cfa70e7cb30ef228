/*
 * Swaps the player's sprites for those in the sheet matching the equipped armor. Init loads that
 * sheet once, and LateUpdate replaces each child renderer's sprite with the same-named sprite from
 * it, after the Animator has set the frame.
 */
using UnityEngine;
using System;

public class PlayerAnimation : MonoBehaviour {

    Sprite[] subSprites;
    public bool armorSwapOn = true;

    void Awake () {
        Init();
    }

    /// <summary>
    /// A slotOverride of -1 uses the current player; any other value reads that slot. If the player
    /// is null, subSprites keeps its earlier value.
    /// </summary>
    public void Init (int slotOverride = -1)
    {
        // Swap gear sprite sheet if necessary
        PlayerDef player;
        if (slotOverride == -1)
        {
            player = Game.PlayerM.CurPlayer;
        }
        else
        {
            player = Game.PlayerM.GetPlayer(slotOverride);
        }

        if (player != null)
        {            
            if (player.curGear[(int)E.GearTypes.Armor] != null)
            {
                // Under the NoArmor rule a living player shows the default sheet even with armor
                // equipped.
                if( Game.GetRule(ModeRules.NoArmor) && Game.PlayerM.isAlive) {
                    subSprites = Resources.LoadAll<Sprite>("Sprites/player_default");
                } else {
                    subSprites = Resources.LoadAll<Sprite>("Sprites/player_gear" + player.curGear[(int)E.GearTypes.Armor].id);
                }
            }
            else
            {
                subSprites = Resources.LoadAll<Sprite>("Sprites/player_default");
            }
        }
    }
	
	void LateUpdate ()
    {
        if (armorSwapOn && subSprites != null)
        {
            // The renderers are gathered on every frame, so children added later are also swapped.
            SpriteRenderer[] rends = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer rend in rends)
            {
                if (rend.sprite != null)
                {
                    string spriteName = rend.sprite.name;
                    // The match is by exact sprite name; a sprite with no match in the sheet is
                    // left as it is.
                    Sprite newSprite = Array.Find(subSprites, item => item.name == spriteName);
                    if (newSprite)
                    {
                        rend.sprite = newSprite;
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Spawns a dust circle at the player's position, 0.3 further along z.
    /// </summary>
    private void ShowDustCloud ()
    {
        Vector3 pos = Game.PlayerM.goPlayer.transform.position;

        Game.AddEffectPrefabToDic ("fxDustCircle");
        Game.GetEffect ("fxDustCircle", new Vector3 (pos.x, pos.y, pos.z + 0.3f), Quaternion.identity);
    }
}
