using UnityEngine;
using System;

/// <summary>
/// Story item that LevelManager drops on the path for an event. When the player reaches it, the
/// event's contents are given, its dialogue is shown and the event is marked as triggered.
/// </summary>
public class EventItem : MonoBehaviour
{
    [NonSerialized]
    public int eventId;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            EventDef eventDef = Game.Data.events.eventData[eventId];

            // Some events have no contents and only show their dialogue.
            if (eventDef.eventContents != null)
            {
                for (int i = 0; i < eventDef.eventContents.Length; i++)
                {
                    GiveContents(eventDef.eventContents[i]);
                }
            }

            Game.PopupM.CreateCharDialog(Game.Data.dialog.dialogData[eventDef.dialogId]);
            // Marking the event also saves the player.
            Game.PlayerM.TriggeredEvent(eventId);
            Destroy(gameObject);
        }
    }

    private void GiveContents(EventContents contents)
    {
        switch (contents.eventContent)
        {
            case E.EventContents.Gold:
                Game.PlayerM.ModifyGold(contents.quantity);
                break;
            case E.EventContents.Item:
                Game.PlayerM.CurPlayer.ownedUseItems[contents.id] += contents.quantity;
                break;
            case E.EventContents.Spell:
                for (int i = 0; i < contents.quantity; i++)
                {
                    Game.SpellM.AcquiredSpell(Game.SpellM.GetSpellById(contents.id), false);
                }
                break;
            case E.EventContents.KeyItem:
                for (int i = 0; i < contents.quantity; i++)
                {
                    Game.KeyItemM.AddKeyItemLevel(contents.id, false);
                }
                break;
        }
    }
}
