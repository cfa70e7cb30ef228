/*
 * Links an event ID to the distance at which it triggers.
 */
using UnityEngine;

public class EventTrigger  {

    public int eventId;
    public int triggerDistance;

    public EventTrigger(int _id, int _distance)
    {
        eventId = _id;
        triggerDistance = _distance;
    }
	
}
