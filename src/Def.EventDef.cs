/*
 * Defines an event by its dialog ID, prefab and optional contents, plus requirement fields for
 * level, game mode, loop count, key items and earlier events. The constructor only stores values,
 * and arrays are kept by reference and stay null when omitted.
 */
using UnityEngine;

public class EventDef {
    public int id;
    public int dialogId;

    public string prefab;
    public bool hasItemSprite;

    public EventContents[] eventContents;

    public E.GameModes reqGameMode;
    public int reqLevel;
    public int[] reqKeyItems;
    public int reqLoops;
    public int[] reqEvents;

    public EventDef(int _id, int _dialogId, string _prefab, bool _hasItemSprite = false, EventContents[] _eventContents = null, int _reqLevel = -1, E.GameModes _reqGameMode = E.GameModes.Any, int _reqLoops = -1, int[] _reqKeyItems = null, int[] _reqEvents = null)
    {
        id = _id;
        dialogId = _dialogId;
        prefab = _prefab;
        hasItemSprite = _hasItemSprite;
        eventContents = _eventContents;
        reqLevel = _reqLevel;
        reqGameMode = _reqGameMode;
        reqLoops = _reqLoops;
        reqKeyItems = _reqKeyItems;
        reqEvents = _reqEvents;
    }

}
