/*
 * One entry of an event's contents, giving its content kind, ID and a quantity that defaults to 1.
 */
using UnityEngine;

public class EventContents  {

    public E.EventContents eventContent;
    public int id;
    public int quantity;

    public EventContents(E.EventContents _eventContent, int _id, int _quantity = 1)
    {
        eventContent = _eventContent;
        id = _id;
        quantity = _quantity;
    }

}
