/*
 * Pools battle effect instances made from prefabs loaded from Resources. Init must run first: it
 * sets the parent transform and maps prefabs by asset name. CreateBattleEffect finds a pool under
 * the key "BattleEffect" plus the requested name. It reuses an inactive instance or makes a new
 * one through MakeEffect, then positions and configures it. An inactive instance counts as free,
 * so StopAllBattleEffects effectively returns every instance to its pool. DestroyAllBattleEffects
 * destroys the instances but keeps the pool keys, and ReorderDictionaries drops destroyed entries
 * and reparents the rest.
 */
using System.Collections.Generic;
using UnityEngine;
public class BattleEffectManager
{
  private Dictionary<string, BattleEffect> battleEffectPrefabs;

  //these are the stuff we are actively using in the battle
  //it grows more in the number of effects if no longer available
  private Dictionary<string, List<BattleEffect>> effectPool;
  private Transform parent;

  public BattleEffectManager()
  {
  }

  public void Init(Transform effectParent)
  {
    parent = effectParent;
    battleEffectPrefabs = new Dictionary<string, BattleEffect>();
    effectPool = new Dictionary<string, List<BattleEffect>>();

    BattleEffect[] battleEffects = Resources.LoadAll<BattleEffect>(
        "Prefabs/BattleEffects");
    foreach (var battleEffectPrefab in battleEffects)
    {
      if (battleEffectPrefab == null)
      {
        Game.LogError("[Robin] Null effect from resources");
      }
      // Two prefabs with the same name leave only the later one in the map.
      battleEffectPrefabs[battleEffectPrefab.name] = battleEffectPrefab;
    }
  }

  private BattleEffect MakeEffect(BattleEffect prefab, Vector3 _pos, string prefabName)
  {
    BattleEffect effect = GameResources.InstantiateRaw(prefab, _pos, Quaternion.identity) as BattleEffect;
    effect.transform.SetParent(parent);

    // The new instance joins its pool at once, so it can be reused after it is deactivated. The
    // pool list for prefabName must already exist.
    effectPool[prefabName].Add(effect);

    return effect;
  }

  public BattleEffect CreateBattleEffect(string prefabName, float[] _values = null, Vector3 _pos = default(Vector3), float _destroyTime = -1f, bool preInstantiate = false, bool dontOnSpawn = false)
  {
    BattleEffect battleEffect = null;

    // Prefabs are looked up with this same key, so a request for "Fire" needs a prefab asset named
    // "BattleEffectFire".
    string poolKey = "BattleEffect" + prefabName;
    List<BattleEffect> poolList;
    if (!effectPool.TryGetValue(poolKey, out poolList))
    {
      // The pool is created even when no prefab matches, so later calls take the else branch and
      // try the lookup again.
      effectPool[poolKey] = poolList = new List<BattleEffect>();
      BattleEffect prefab1;
      //first time getting this battle effect, it's not in the pool
      if (battleEffectPrefabs.TryGetValue(poolKey, out prefab1))
      {
        battleEffect = MakeEffect(prefab1, _pos, poolKey);
      }
    }
    else
    {
      //we are gonna search from our poolList and see if we have this effect already
      foreach (BattleEffect poolEffect in poolList)
      {
        // Unity's null test also skips instances that were destroyed.
        if (poolEffect && poolEffect.gameObject && !poolEffect.gameObject.activeSelf)
        {
          //we have found the effect we need!
          battleEffect = poolEffect;
          poolEffect.gameObject.SetActive(true);
          break;
        }
      }


      BattleEffect prefab2;
      if (!battleEffect && battleEffectPrefabs.TryGetValue(poolKey, out prefab2))
      {
        battleEffect = MakeEffect(prefab2, _pos, poolKey);
      }
    }

    // Creates or reuses an instance and passes it straight to DestroyEffect, without positioning
    // or configuring it.
    if (preInstantiate)
    {
      battleEffect.DestroyEffect();
    }
    else if (battleEffect)
    {
      battleEffect.transform.position = _pos;
      if (_values != null)
      {
        battleEffect.SetValues(_values);
      }

      // -1 or any non-positive time leaves the effect's lifetime to the effect itself.
      if (_destroyTime != -1f && _destroyTime > 0f)
      {
        battleEffect.TimedDestroy(_destroyTime);
      }

      // A reused instance was reactivated above whether or not this reset runs.
      if (!dontOnSpawn)
      {
        battleEffect.ResetEffect();
      }
    }

    return battleEffect;
  }

  public void StopAllBattleEffects()
  {
    foreach (var kvp in effectPool)
    {
      List<BattleEffect> list = kvp.Value;
      for (int i = 0; i < list.Count; i++)
      {
        list[i].gameObject.SetActive(false);
      }
    }
  }

  public void DestroyAllBattleEffects()
  {
    foreach (var kvp in effectPool)
    {
      List<BattleEffect> list = kvp.Value;
      for (int i = 0; i < list.Count; i++)
      {
        Object.Destroy(list[i].gameObject);
      }

      // Keys remain, so the next request for a name goes to the else branch and instantiates a
      // fresh effect.
      list.Clear();
    }
  }

  public void ReorderDictionaries()
  {
    foreach (var kvp in effectPool)
    {
      List<BattleEffect> list = kvp.Value;
      // Walking backwards keeps RemoveAt from skipping the element after each removal.
      for (int i = list.Count - 1; i >= 0; --i)
      {
        BattleEffect effect = list[i];
        if (!effect || !effect.gameObject)
        {
          Game.LogError("[Warning] Null effect in effects list/pool. Removing it from the list");
          list.RemoveAt(i);
        }
        else
        {
          effect.transform.SetParent(parent);
        }
      }
    }
  }

}
