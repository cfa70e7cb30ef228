/*
 * Base for player spells. Each subclass sets curSpell and id in its Awake before calling
 * base.Awake, which loads the level and definition from Game.SpellM. SetValues clamps the level
 * and calls the subclass Init. The base call at the end of that Init either hides a pool warm-up
 * copy or starts a coroutine that deactivates the object after destroyTime of unpaused time.
 */
using UnityEngine;
using System.Collections;

public class Spell : MonoBehaviour
{
    [HideInInspector] public int id;
    [HideInInspector] public int curLevel;
    [HideInInspector] public SpellDef spellDef;
    [HideInInspector] public float speed;
    [HideInInspector] public float destroyTime;
    [HideInInspector] public Spell curSpell;
    [HideInInspector] public bool preInstantiate;

    public virtual void Awake()
    {
        curLevel = Game.SpellM.GetSpellLevel(id);
        spellDef = Game.SpellM.GetSpellById(id);
    }

    public virtual void Start()
    {
    }

    public virtual void Init()
    {
        if (preInstantiate)
        {
            //only created to warm up the pool, hide it again
            preInstantiate = false;
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(DeActivateCR());
        }
    }

    private IEnumerator DeActivateCR()
    {
        //wait for the duration, not counting time spent paused
        yield return new CustomWait(destroyTime, () => !Game.Clock.isPaused);
        gameObject.SetActive(false);
    }

    public void SetValues(int level)
    {
        // GetMaxLevel counts levels, so the highest index is one less: with 5 levels, a requested
        // level 7 is clamped to 4.
        if (level > spellDef.GetMaxLevel() - 1)
        {
            level = spellDef.GetMaxLevel() - 1;
        }
        curLevel = level;

        if (curSpell != null)
        {
            curSpell.Init();
        }
        else
        {
            Debug.LogError("Error, curSpell in Spell.cs not defined. Please check specific spell class.");
        }
    }
}
