/*
 * Sets up one environment section. Init finds the background and replaces placeholder entities
 * with prefab instances. It also indexes spawn points and breakables by the number at the end of
 * each child's name. During play the prefabs come from the manager's shared cache; with no Game
 * instance they are loaded fresh. Animated sprites are gathered at frame end by a coroutine, and
 * EnableAnimations reuses or waits for that list before passing it to FXManager. Once an event
 * type is set, the event fires once when the background drops below the camera's lower edge.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class EnviroSectionSettings
{
    public SectionType type;
}

public class EnviroSection : MonoBehaviour, IComparable
{
    public EnviroSectionSettings settings;
	
    [NonSerialized]
    public Transform
        _Background, _Transform, 
        _SpawnPositions, _BreakablesT;
	
    [NonSerialized]
    public Transform[] _StartPositions, _EndPositions;
    [NonSerialized]
    public ClickBreakable[] _Breakables;
    [NonSerialized]
    public MeshRenderer _BackgroundMR;
    [NonSerialized]
    private Bounds _BackgroundBounds;
    [NonSerialized]
    private List<SpriteRenderer> hiddenSprites;

    [NonSerialized]
    public int id;
    [NonSerialized]
    public EnviroEventType eventType;
    [NonSerialized]
    public bool firedEvent;
    [NonSerialized]
    private float camMinY;
    [NonSerialized]
    public EnviroAnimSprite[] Sprites;
	
    [HideInInspector]
    public LayerMask unwalkableMask;
    public Vector2 gridWorldSize;
    float nodeDiameter;
    int gridSizeX, gridSizeY;

    public Transform worldBotLeft;

    /// <summary>
    /// Returns an empty bounds at the origin when Init has found no renderer.
    /// </summary>
    public Bounds bounds
    {
        get
        {
            if (_BackgroundMR != null)
                return _BackgroundMR.bounds;
            return new Bounds();
        }
    }

    public void Init()
    {
        camMinY = Utils.CamToWorldMinY();
        hiddenSprites = new List<SpriteRenderer>();
        _Transform = transform;
        if (_Transform.name.Contains("_"))
        {
            // The id is the text between the first and second underscore, so section_3 gives 3; a
            // non-numeric part throws.
            id = int.Parse(_Transform.name.Split(new char[] {'_' })[1]);
        }
        _Background = _Transform.Find("background").Find("solidBG");
        _BackgroundMR = _Background.GetComponent<MeshRenderer>();
        _BackgroundBounds = _BackgroundMR.bounds;

        // Enviro Elements
        Dictionary<string, GameObject> dic = null;
        if (Game.Instance != null)
        {
            // cache referenz im environment manager
            dic = Game.EnviroM.enviroElements;
        }
        else
        {
            //editor: nicht cachen
            dic = new Dictionary<string, GameObject>();
            GameObject[] PrefabElements = Resources.LoadAll<GameObject>("Prefabs/Enviro");
            foreach (GameObject pe in PrefabElements)
            {
                dic[pe.name] = pe;
            }
        }
        // Children are copied first, because the loop parents new instances to this same Entities
        // transform and would otherwise add to what it iterates.
        List<Transform> entities = new List<Transform>();
        Transform elements = _Transform.Find("Entities");
        for (int i = 0, n = elements.childCount; i < n; i++)
        {
            entities.Add(elements.GetChild(i));
        }
        
        int k = 0;
        foreach (Transform entity in entities)
        {
            string name = entity.name;
            // Strips copy suffixes: "Rock (2)" and "Tree(1)" both become the prefab key. A name
            // that starts with a space or bracket is left whole.
            int spaceIndex = name.IndexOf(" ");
            if (spaceIndex > 0)
                name = name.Remove(spaceIndex);

            int bracketIndex = name.IndexOf("(");
            if (bracketIndex > 0)
                name = name.Remove(bracketIndex);
            
            GameObject prefab;
            // Entities with no matching prefab stay as they are.
            if (dic.TryGetValue(name, out prefab))
            {
                GameObject newElement = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                newElement.transform.position = entity.position;
                newElement.transform.rotation = entity.rotation;
                newElement.transform.localScale = entity.localScale;
                // This suffix has no space or bracket, so a later Init looks up the full name and
                // skips the instance unless a prefab carries that name.
                newElement.name = name + "--New--";
                newElement.transform.SetParent(elements, true);
                Destroy(entity.gameObject);
                k++;
            }
        }


        // Waiting until the end of the frame lets the Destroy calls above take effect. The list
        // then holds the new instances and not the replaced placeholders.
        StartCoroutine(DelayedFunction(() =>
        {
            Sprites = gameObject.GetComponentsInChildren<EnviroAnimSprite>();
        }));
			
        _SpawnPositions = _Transform.Find("SpawnPositions");
        if (_SpawnPositions != null)
        {
            // Split the spawn position into 2 main groups: 
            //		-Start
            //		-End
			
            List<Transform> start = new List<Transform>();
            List<Transform> end = new List<Transform>();
				
            for (int i = 0; i < _SpawnPositions.childCount; i++)
            {
                Transform curChild = _SpawnPositions.GetChild(i);
                string prefix = Utils.RemoveUnderscorePostfix(curChild.name);
					
                // Any child whose prefix is not Start counts as an end point.
                if (prefix == "Start")
                    start.Add(curChild);
                else
                    end.Add(curChild);
            }

            _StartPositions = new Transform[start.Count];
            _EndPositions = new Transform[end.Count];
				
            for (int i = 0; i < start.Count; i++)
            {
                // Slots come from the name's number, so each group must be numbered 0 to count-1.
                // Start_0, Start_1 and End_0 fill arrays of 2 and 1. A repeated number leaves a
                // null slot, and a number past the end throws.
                _StartPositions[Utils.GetPostfix(start[i].name)] = start[i];
            }
			
            for (int i = 0; i < end.Count; i++)
            {
                _EndPositions[Utils.GetPostfix(end[i].name)] = end[i];
            }
        }
			
        _BreakablesT = _Transform.Find("Breakables");
        if (_BreakablesT != null)
        {
            int childCount = _BreakablesT.childCount;
            _Breakables = new ClickBreakable[childCount];
				
            for (int i = 0; i < childCount; i++)
            {
                Transform curChild = _BreakablesT.GetChild(i);
					
                // Uses the same numbering rule; a child without a ClickBreakable leaves a null
                // slot.
                _Breakables[Utils.GetPostfix(curChild.name)] = curChild.GetComponent<ClickBreakable>();
            }
        }
    }
	
    public void UpdateSection()
    {
        if (eventType != EnviroEventType.None)
            EventFireCheck();
    }

    void OnDisable()
    {
        // Clearing both means a reused section fires nothing until a new event type is assigned.
        firedEvent = false;
        eventType = EnviroEventType.None;
    }

    public void Active(bool value)
    {
        gameObject.SetActive(value);
    }
	
    IEnumerator DelayedFunction(Action Function)
    {
        //delay parents 
        yield return new WaitForEndOfFrame();
        Function();
    }

    public void EnableAnimations(int Index)
    {
        if (Sprites == null)
        {
            // Init's coroutine has not run yet, so the sprites are gathered at frame end before
            // they are started.
            StartCoroutine(DelayedFunction(() =>
            {
                Sprites = gameObject.GetComponentsInChildren<EnviroAnimSprite>();
                if (Sprites.Length > 0)
                    FXManager.FXStartSectionSprites(Index, Sprites);
            }));
        }
        else if (Sprites.Length > 0)
            FXManager.FXStartSectionSprites(Index, Sprites);
    }

    void EventFireCheck()
    {
        // camMinY is read once in Init, and firedEvent limits this to one firing until the section
        // is disabled.
        if (bounds.min.y < camMinY && !firedEvent)
        {
            firedEvent = true;
            Game.Instance.FireEnviroEvent(eventType);
        }
    }

    /// <summary>
    /// Orders sections by id ascending, so ids 3, 1, 2 sort to 1, 2, 3.
    /// </summary>
    public int CompareTo(object obj)
    {
        EnviroSection otherSection = obj as EnviroSection;
        if (id == otherSection.id)
            return 0;
        if (id < otherSection.id)
			return -1;
        return 1;
    }

    void bdd()
    {
        Sprites = gameObject.GetComponentsInChildren<EnviroAnimSprite>();
    }
}
