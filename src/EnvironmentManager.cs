/*
 * Owns the environment objects under the scene's _background transform: the daily dungeon hub,
 * level environments loaded on first use and cached by name, and a fog material. SetEnviroBG
 * switches the current environment. It then hides every cached one and shows only the current one,
 * and that sweep also removes their effect components. SetEnviroEffect therefore has to come after
 * it. Tick is the per-frame driver for the current environment and its effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnvironmentManager
{
    [NonSerialized]
    public Transform EnvironmentT;
    [NonSerialized]
    public EnviroData EnviroData;
    [NonSerialized]
    public Enviro CurEnviro;
    [NonSerialized]
    public Enviro DailyDungeonHub, ArenaEnviro;
    [NonSerialized]
    public Transform DailyDungeonFountain;
    [NonSerialized]
    public Dictionary<string,Enviro> Enviros;
    [NonSerialized]
    public int curEnviroIndex;
	
    [NonSerialized]
    public Color fxFogColor;
    [NonSerialized]
    public Material fxPlayerFog;

    [NonSerialized]
    public Dictionary<string, GameObject> enviroElements;

    public EnvironmentManager()
    {
        EnviroData = new EnviroData();
        Enviros = new Dictionary<string, Enviro>();
        enviroElements = new Dictionary<string, GameObject>();

        // If two prefabs share a name, the last one loaded wins. EnviroSection looks entities up
        // here by their stripped names.
        GameObject[] PrefabElements = Resources.LoadAll<GameObject>("Prefabs/Enviro");
        foreach (GameObject pe in PrefabElements)
        {
            enviroElements[pe.name] = pe;
        }
					
        EnvironmentT = GameObject.Find("_background").transform;

        DailyDungeonHub = EnvironmentT.Find("enviroDDHub").GetComponent<Enviro>();
        DailyDungeonFountain = DailyDungeonHub.transform.Find("staticSection").Find("Fountain");
			
        // Renderer.material gives this renderer its own material instance, so fog changes touch
        // only this object.
        fxPlayerFog = EnvironmentT.FindChild("fxPlayerFog").GetComponent<Renderer>().material;
        fxFogColor = fxPlayerFog.color;
        SetFog(0);
    }
	
    void LoadEnviro(int id)
    {
        string enviroName = "enviro_" + id;
        // Id -2 is the arena, which takes no EnviroData entry and gets a two-step loop order
        // below.
        if (id == -2)
        {
            enviroName = "enviro_Arena";
        }

        Enviro enviro;
        // Id 7 gets its own offset and lacks the -90 degree x rotation the others get. Because
        // SetParent below passes false, these values become the local pose under EnvironmentT.
        if (id == 7)
        {
            enviro = GameResources.InstantiateRaw(
                Resources.Load<Enviro>("Enviros/" + enviroName),
                new Vector3(0.92f, -6.94f, 3.5f), Quaternion.identity) as Enviro;
        }
        else
        {
            enviro = GameResources.InstantiateRaw(
                Resources.Load<Enviro>("Enviros/" + enviroName),
                new Vector3(0, 0, 3.5f), Quaternion.Euler(-90, 0, 0)) as Enviro;
        }

        enviro.Init(true);

        enviro.transform.SetParent(EnvironmentT, false);
        // Renaming drops the Clone suffix, so the object's name matches its cache key.
        enviro.transform.name = enviroName;


        if (id == -2)
        {
            enviro.CurEnviroDef = new EnviroDef();
            enviro.CurEnviroDef.loopOrder = new int[2] { 0, 1 };
        }
        else
        {
            enviro.CurEnviroDef = EnviroData.data[id];
        }

        Enviros[enviroName] = enviro;
        CurEnviro = enviro;
    }

    public void Tick()
    {
        // UPDATE
        if (CurEnviro != null)
        {
            CurEnviro.UpdateEnviro();

            if (CurEnviro.EnvEffect != null)
            {
                CurEnviro.EnvEffect.UpdateEnviroEffect();
            }
        }
    }

    public void SetFog(float amount)
    {
        if (fxFogColor.a != amount)
        {
            // The check uses the unclamped value: SetFog(1) stores 0.98, so calling SetFog(1)
            // again reassigns the same colour.
            amount = Mathf.Min(amount, 0.98f);
            fxFogColor.a = amount;
            fxPlayerFog.color = fxFogColor;
        }
    }

    public void ShowDailyDungeonHub(bool on, bool showFountain)
    {
        // The hub is not in Enviros, so the sweep below leaves it alone and on alone decides
        // whether it is visible.
        CurEnviro = DailyDungeonHub;
        SetAllEnvirosFalse();
        CurEnviro.gameObject.SetActive(on);
        DailyDungeonFountain.gameObject.SetActive(showFountain);
    }


    public void SetEnviroBG(int index, bool resetPos = true)
    {
        if (DailyDungeonHub != null && DailyDungeonHub.gameObject.activeSelf)
            DailyDungeonHub.gameObject.SetActive(false);

        string enviroName = "enviro_" + index;
        if (index == -2)
        {
            enviroName = "enviro_Arena";
        }
        // TryGetValue sets CurEnviro to null on a miss, and LoadEnviro then assigns the newly
        // loaded one.
        if (Enviros.TryGetValue(enviroName, out CurEnviro) == false)
            LoadEnviro(index);
			

        // The current environment is hidden too and then reactivated, so its effect is removed and
        // must be set again.
        SetAllEnvirosFalse();
        CurEnviro.gameObject.SetActive(true);
        if (resetPos)
            CurEnviro.ResetPos();
    }
	
    /// <summary>
    /// Sets the effect.
    /// </summary>
    /// <param name="settings">enviro effect settings.</param>
    public void SetEnviroEffect(EnviroEffectSettings settings)
    {
        // AddComponent runs OnEnable before these fields are copied; Init then reruns it with the
        // real type.
        CurEnviro.EnvEffect = CurEnviro.gameObject.AddComponent<EnviroEffect>();
        CurEnviro.EnvEffect.type = settings.type;
        CurEnviro.EnvEffect.hudColorStart = settings.hudColorStart.ToColor();
        CurEnviro.EnvEffect.hudColorEnd = settings.hudColorEnd.ToColor();
        CurEnviro.EnvEffect.incrementSpeed = settings.incrementSpeed;
        CurEnviro.EnvEffect.increment = settings.increment;
        CurEnviro.EnvEffect.prefabSpawnChance = settings.prefabSpawnChance;
        CurEnviro.EnvEffect.damageAtMax = settings.damageAtMax;
        CurEnviro.EnvEffect.Init();
    }

    public void SetAllEnvirosFalse()
    {
        foreach (KeyValuePair<string,Enviro> kvd in Enviros)
        {
            Enviro enviro = kvd.Value;
            if (enviro.EnvEffect != null)
            {
                GameResources.Destroy(enviro.EnvEffect);
            }
            enviro.gameObject.SetActive(false);
        }
    }
}
