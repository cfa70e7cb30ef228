/*
 * Base pet behaviour. A pet drifts vertically toward y = -1, and once there it advances
 * actionTimer, which subclasses compare with the cached trigger rate in Update to call
 * PlayAnimAndDoEffect. Awake links the sprite's animator to a PetAnimController, which routes
 * animation calls to DoEffect and DoAttack. Trigger rates and effect values come from the pet
 * definition's per-level tables plus the modifiers of bought charms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pet : MonoBehaviour {

    public bool allowPlayerUse = false;

    public int petDefID = 0;
    [HideInInspector]
    public float modifiedTriggerRate = 0;
    [HideInInspector]
    public float actionTimer = 0;
    [HideInInspector]
    public PetDef petDef;

    [HideInInspector]
    public Transform sprite;
    [HideInInspector]
    public Animator animController;

    // Standard transform copy
    [System.NonSerialized]
    public new Transform transform = null;

    /// <summary>
    /// Vertical position the pet moves toward, at targetPosSpeed units per second.
    /// </summary>
    private float targetPos = -1;
    private float targetPosSpeed = 2;

    public virtual void Awake ()
    {
        transform = GetComponent<Transform>();
        actionTimer = 0;
        petDef = Game.PetM.GetPetByID(petDefID);
        sprite = transform.FindChild("sprite");

        // If animator found on sprite, save it and if gotten
        if (sprite.GetComponent<Animator>() != null)
        {
            animController = sprite.GetComponent<Animator>();
            // This assumes the sprite's animator object also has a PetAnimController; SetPet lets
            // its calls reach this pet.
            animController.GetComponent<PetAnimController>().SetPet(this);
        }
    }
	
	public virtual void Start ()
    {
        modifiedTriggerRate = GetModifiedTriggerRate();
        
        // When the CaveOfTrial_Pet key item is bought, Update stops advancing actionTimer, so
        // automatic actions stop.
        allowPlayerUse = (Game.KeyItemM.GetKeyItemStatus((int)E.KeyItems.CaveOfTrial_Pet) == (int)E.ItemStatus.Bought);

        Game.AddEffectPrefabToDic("fxPetAppear");
        Game.GetEffect("fxPetAppear", transform.position, Quaternion.identity);
	}
	
	public virtual void Update ()
    {
        if (Game.Clock.isPaused || !Game.PlayerM.Controller.canPlayerInput)
            return;

        // Within 0.1 of targetPos counts as arrived. Until then the pet only moves and its action
        // timer does not run.
        if ( !AtTargetPosition() )
        {
            transform.Translate(Vector3.up * Game.Clock.deltaTime * Mathf.Sign(targetPos - transform.position.y) * targetPosSpeed);
        }
        else
        {
            if (GetModifiedTriggerRate() > 0 && !allowPlayerUse)
            {
                // PetActionRate speeds the timer up, so 0.2 makes it gain 1.2 per second. The same
                // attribute also shortens the trigger rate in GetModifiedTriggerRate.
                actionTimer += Game.Clock.deltaTime * (1 + Game.PlayerM.GetAttribValue(E.Attribs.PetActionRate));
            }
        }

        animController.SetFloat("floatSpeed", Game.PlayerM.Controller.curSpeed);
    }
    
    public virtual void DoEffect()
    {
        // The early return only skips the single pet XP; overrides call this first and still run
        // their own effect afterwards.
        if (!Game.PlayerM.isAlive || !Game.PlayerM.Controller.canPlayerInput || Game.UI.curPanel != UIManager.Panels.HUD)
            return;

        Game.PetM.AddXP(1, -1);
    }

    public virtual void DoAttack()
    {
        if (!Game.PlayerM.isAlive || !Game.PlayerM.Controller.canPlayerInput || Game.UI.curPanel != UIManager.Panels.HUD)
            return;
    }

    bool AtTargetPosition ()
    {
        return (Mathf.Abs(transform.position.y - targetPos) <= 0.1f);
    }

    /// <summary>
    /// Remaining time before the next action, never below zero: with a rate of 5 and a timer of 3.5
    /// it returns 1.5.
    /// </summary>
    public float GetActionCooldown()
    {
        return Mathf.Max(GetModifiedTriggerRate() - actionTimer, 0);
    }

    public void PlayAnimAndDoEffect (bool wasBonus = false)
    {
        if (Game.Clock.isPaused || !Game.PlayerM.Controller.canPlayerInput || Game.PlayerM.atDailyDungeonHub)
            return;
        
        if (animController)
            animController.SetTrigger("trigAction");
        
        // A bonus play passes wasBonus as true, so a double action cannot chain into a third. The
        // repeat runs 0.25 seconds later through the coroutine.
        if (!wasBonus && Utils.RollChance( Game.PlayerM.GetAttribValue(E.Attribs.DoublePetAction) ))
        {
            StartCoroutine(DelayedEffect(0.25f));
            Game.UI.hud.ShowEffectText("Double Pet Action!", GameDetails.GetColor(E.Colors.DarkPurple));
        }
    }
    System.Collections.IEnumerator DelayedEffect (float delay)
    {
        yield return new WaitForSeconds (delay);

        PlayAnimAndDoEffect(true);
    }

    /// <summary>
    /// Takes the level's effect time (level 1 reads index 0), scales it by 1 minus PetActionRate
    /// clamped to 0 to 0.95, then adds each bought charm's modifier. For example, 10 with a rate of
    /// 0.2 gives 8, and a bought charm of -1 gives 7. Without a definition it returns 0.
    /// </summary>
    public float GetModifiedTriggerRate()
    {
        float modValue = 0;

        if (petDef != null)
        {
            modValue = petDef.effectTimes[petDef.GetLevel() - 1];
            modValue *= 1 - Mathf.Clamp(Game.PlayerM.GetAttribValue(E.Attribs.PetActionRate), 0, 0.95f);

            for (int i = 0; i < petDef.charmIds.Length; ++i)
            {
                PetCharmDef pcd;
                pcd = Game.PetM.GetPetCharmByID(petDef.charmIds[i]);

                if (pcd.GetStatus() == (int)E.ItemStatus.Bought)
                {
                    modValue += pcd.effectTimeModifier;
                }
            }
        }

        return modValue;
    }

    // Because pet log has 4 different possible values
    public float GetModifiedValue(int valueIndex)
    {
        if (petDef != null)
        {
            float modValue = 0;
            float[] defValues = new float[6];

            switch (valueIndex)
            {
                case 0: defValues = petDef.values0; break;
                case 1: defValues = petDef.values1; break;
                case 2: defValues = petDef.values2; break;
                case 3: defValues = petDef.values3; break;
                // An unknown index keeps the new zero-filled array, so the level entry read from
                // it is 0.
                default: Debug.LogError("Error. That value Index not found. Please check the pet def");  break;
            }
            
            modValue += defValues[petDef.GetLevel() - 1];

            for (int i = 0; i < petDef.charmIds.Length; ++i)
            {
                PetCharmDef pcd;
                pcd = Game.PetM.GetPetCharmByID(petDef.charmIds[i]);

                if (pcd.GetStatus() == (int)E.ItemStatus.Bought)
                {
                    modValue += pcd.values[valueIndex];
                }
            }

            return modValue;
        }

        Debug.LogError("Error, no pet def");
        return -1;
    }
}
