/*
 * Scrolls a level background made of child EnviroSection objects. It keeps a current section and a
 * next section stacked vertically and recycles them as they leave the screen. Init sorts the
 * sections by type and caches the screen edges, and ResetPos must follow it to place the first
 * pair. Each frame, UpdateEnviro moves the current section, restacks the next one and swaps them
 * past a threshold. CheckForEvent and SetExit either replace an unseen next section at once or set
 * flags that the swap consumes. The exit coroutines end by pinning the final section and setting
 * ExitDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Assertions;

public class Enviro : MonoBehaviour, IComparable
{
	[NonSerialized]
	float EntranceHeight;

	[NonSerialized]
	SpriteRenderer EntranceSpriteRenderer;
	[NonSerialized]
	float EntranceHH;
	[NonSerialized]
	Vector2 EnterPos;
	[NonSerialized]
	Vector2 ExitPos, ExitPosEnd;

	[NonSerialized]
	SpriteRenderer[] EntranceSpriteRenderers;

	[NonSerialized]
	private List<SpriteRenderer> HiddenSprites;
	[NonSerialized]
	public bool ExitDone = false;

	[NonSerialized]
	public EnviroEffect EnvEffect;

	#region New enviro system

	/// <summary>
	/// Supplies loopOrder, eventDistances and eventDef, so it must be set before ResetPos and
	/// CheckForEvent run.
	/// </summary>
	[NonSerialized]
	public EnviroDef CurEnviroDef;

	[NonSerialized]
	List<EnviroSection> loopSections;
	[NonSerialized]
	List<EnviroSection> eventSections;
	[NonSerialized]
	EnviroSection startSection;
	[NonSerialized]
	public EnviroSection endSection;
	[NonSerialized]
	public EnviroSection bossSection;
	[NonSerialized]
	bool showEndSection = false;
	[NonSerialized]
	public bool exitSet = false;

	[NonSerialized]
	public EnviroSection currentSection = null;
	[NonSerialized]
	public EnviroSection nextSection = null;
	[NonSerialized]
	int loopIndex = 0;
	[NonSerialized]
	int eventIndex = 0;
	[NonSerialized]
	bool showEventSection = false;

	#endregion

	[SerializeField]
	public int id;

	[NonSerialized]
	float minScreenY;
	[NonSerialized]
	float maxScreenY;

	public void Init(bool initSections)
	{
		// The world Y of the screen's bottom and top, taken at horizontal center through the main
		// camera. Placement and the off-screen checks compare against these values.
		minScreenY = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width / 2, 0, 0)).y;
		maxScreenY = Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width / 2, Screen.height, 0)).y;
		loopSections = new List<EnviroSection>();
		eventSections = new List<EnviroSection>();

		// Passing true includes inactive children, so sections switched off by an earlier run are
		// still found. If several sections share the Start, End or Boss type, the last one found
		// is kept.
		EnviroSection[] all = transform.GetComponentsInChildren<EnviroSection>(true);
		for (int i = 0; i < all.Length; i++)
		{
            EnviroSection section = all[i];
			if (initSections)
			{
				section.Init();
			}
			switch (section.settings.type)
			{
				case SectionType.Start:
					startSection = all[i];
					break;
				case SectionType.End:
					endSection = all[i];
					break;
				case SectionType.Loop:
					loopSections.Add(all[i]);
					break;
				case SectionType.Event:
					eventSections.Add(all[i]);
					break;
				case SectionType.Boss:
					bossSection = all[i];
					break;
			}
		}
	}

	public void ResetPos()
	{
		SetAllSectionsFalse ();
		ExitDone = false;
		loopIndex = 0;
		eventIndex = 0;
		exitSet = false;
		showEventSection = false;
		showEndSection = false;
		// Current and next are chosen only when there are at least two loop sections, and
		// otherwise currentSection keeps its previous value. With a start section, next is
		// loopOrder[0]. Without one, current is loopOrder[0] and next is loopOrder[1].
		if (loopSections.Count > 1)
		{
			if (startSection != null)
			{
				currentSection = startSection;
			}
			else
			{
				currentSection = GetLoopSectionById(CurEnviroDef.loopOrder[loopIndex]);
				loopIndex++;
			}
			nextSection = GetLoopSectionById(CurEnviroDef.loopOrder[loopIndex]);
		}

		if (currentSection != null)
		{
			currentSection.Active (true);
			// Sets the center to minScreenY plus the half-height, so the section's bottom edge
			// sits on the screen bottom.
			currentSection.transform.position = new Vector3 (0, 
				minScreenY + currentSection.bounds.extents.y, 
				currentSection.transform.position.z);
		}

		if (nextSection != null)
		{
			nextSection.Active (true);
			StackNextSection ();
		}
		if (currentSection && nextSection)
		{
			currentSection.EnableAnimations(0);
			nextSection.EnableAnimations(1);
		}
	}

	public void UpdateEnviro()
	{
		UpdateSections ();
	}

	/// <summary>
	/// Linear search that returns the first section with a matching id, or null if none matches.
	/// </summary>
	public EnviroSection GetLoopSectionById(int id)
	{
		for (int i = 0; i < loopSections.Count; i++)
		{
			if (loopSections[i].id == id)
			{
				return loopSections[i];
			}
		}
		return null;
	}

	public bool TryForEvent(EnviroEventDef eventDef, out EnviroSection section)
	{
		// A weighted pick of index 0 counts as no event, so the first entry of eventSections acts
		// as the no-event slot.
		int index = Utils.GetWeightedChoiceIndex(eventDef.eventSections, eventDef.eventWeight);
		if (index != 0)
		{
			section = GetEventSectionById(eventDef.eventSections[index]);
            section.eventType = eventDef.eventTypes[index];
			return true;
		}
		else
		{
			section = null;
			return false;
		}
	}

	public EnviroSection GetEventSectionById(int id)
	{
		for (int i = 0; i < eventSections.Count; i++)
		{
			if (eventSections[i].id == id)
			{
				return eventSections[i];
			}
		}
		return null;
	}

	void SetAllSectionsFalse()
	{
		foreach (EnviroSection section in loopSections)
		{
			section.Active(false);
		}
		foreach (EnviroSection section in eventSections)
		{
			section.Active(false);
		}
		if (startSection != null)
		{
			startSection.Active(false);
		}
		if (endSection != null)
		{
			endSection.Active(false);
		}
		if (bossSection != null)
		{
			bossSection.Active(false);
		}
		return;
	}

	void StackNextSection()
	{
		if (nextSection.transform != null)
		{
			// Puts the next section's center one half-height above the current background's top
			// edge, so its bottom meets that edge. X and z come from this object's transform.
			nextSection.transform.position = new Vector3(transform.position.x,
				currentSection._BackgroundMR.bounds.max.y + nextSection._BackgroundMR.bounds.extents.y,
				transform.position.z);
		}
		else
		{
			return;
		}
	}

	void UpdateSections()
	{
		if (currentSection && nextSection)
        {
			currentSection.UpdateSection();
			nextSection.UpdateSection();
		}

		// Sections move and swap only while the clock runs and a player controller exists.
		if (!Game.Clock.isPaused && Game.PlayerM.Controller)
		{
			if (currentSection == null)
			{
				return;
			}

			if (Game.PlayerM.useRelativeSpeed)
			{
				Vector3 movement = Vector3.back * Game.Clock.deltaTime * Game.PlayerM.RelativeSpeed;
				currentSection._Transform.transform.Translate(movement);
				// Only the current section is translated, and restacking every frame makes the
				// next section follow it.
				StackNextSection();
			}
			// done here
			if (currentSection.bounds.max.y < -3 && nextSection.settings.type != SectionType.End)
			{
				//setting current position to off screen
				currentSection.Active(false);
				// The section that scrolled out is disabled and parked above the new current
				// section.
				currentSection._Transform.position = new Vector3(transform.position.x,
					nextSection._BackgroundMR.bounds.max.y + currentSection._BackgroundMR.bounds.extents.y,
					transform.position.z);

				// Wraps cyclically, so a loopOrder of length 3 goes 0, 1, 2, 0.
				loopIndex++;
				if (loopIndex > CurEnviroDef.loopOrder.Length - 1)
				{
					loopIndex = 0;
				}
				currentSection = nextSection;
				currentSection.EnableAnimations(0);

				// Pending flags are resolved at the swap, when the new next section starts
				// off-screen. The end flag wins over the event flag, and the event flag is dropped
				// when both are set.
				if (showEndSection || showEventSection)
				{
					// errrm well ok here is where things get rather tricky, since at this point there is no valid event section...
					if (showEndSection && showEventSection)
					{
						showEventSection = false;
						SetLastSection(Game.LevelM.IsLastWaveDefBoss());
						nextSection.Active(false);
						showEndSection = false;
					}
					else if (showEndSection)
					{
						SetLastSection(Game.LevelM.IsLastWaveDefBoss());
						showEndSection = false;
						nextSection.Active(false);
					}
					// its should be just plan ol event section here
					else
					{
						EnviroSection nextEvent;
						// Rolls the deferred event again, falls back to the loop order if the roll
						// fails, and consumes the event slot either way.
						if (TryForEvent(CurEnviroDef.eventDef, out nextEvent))
						{
							nextSection = nextEvent;
							nextSection.Active(false);
						}
						else
						{
							nextSection = GetLoopSectionById(CurEnviroDef.loopOrder[loopIndex]);
						}
						eventIndex++;
						showEventSection = false;
					}
				}
				else
				{
					nextSection = GetLoopSectionById(CurEnviroDef.loopOrder[loopIndex]);
				}
				StackNextSection();
				// Sections disabled above are switched back on here, after being stacked.
				nextSection.Active(true);
				nextSection.EnableAnimations(1);
			}
		}
	}


	public void CheckForEvent(float distance)
	{
		Assert.IsNotNull(CurEnviroDef);
		// Nothing happens when there are no event distances, no eventDef, or every distance has
		// been used.
		if (CurEnviroDef.eventDistances.Length < 1 || CurEnviroDef.eventDef == null || eventIndex == CurEnviroDef.eventDistances.Length)
		{ return; }

		Assert.IsTrue(eventIndex < CurEnviroDef.eventDistances.Length, "EventIndex: " + eventIndex + 
			"eventDistances.Length: " + CurEnviroDef.eventDistances.Length);
		if (distance > CurEnviroDef.eventDistances[eventIndex])
		{
			// A next section whose bottom is above the screen top is unseen and can be replaced at
			// once. Otherwise the event is deferred to the swap in UpdateSections, and later calls
			// keep setting the flag until that swap advances eventIndex.
			if (nextSection.bounds.min.y > maxScreenY)
			{
				EnviroSection nextEvent;
				if (TryForEvent(CurEnviroDef.eventDef, out nextEvent))
				{
					if (currentSection.settings.type == SectionType.Event)
					{
						// The rolled section is discarded while an event section is current, and
						// the swap rolls again.
						showEventSection = true;
					}
					else
					{
						nextSection.Active(false);
						nextSection = nextEvent;
						StackNextSection();
						nextSection.Active(true);
						eventIndex++;
					}
				}
				else
				{
					// A failed roll still uses up this distance.
					eventIndex++;
				}
			}
			else
			{
				showEventSection = true;
			}
		}
	}

	public void SetLastSection(bool boss)
	{
		// The boss section is used only when it exists and is requested, and the end section is
		// used in every other case.
		if (bossSection != null && boss)
		{
			nextSection = bossSection;
		}
		else
		{
			nextSection = endSection;
		}
    }

	public void SetExit(bool isBossEnding)
	{ 
		exitSet = true;
		ExitDone = false;
		// Without both an end and a start section, the exit is reported done at once and no
		// coroutine starts.
		if (endSection == null || startSection == null)
		{
			ExitDone = true;
			return;
		}
		if (isBossEnding && bossSection == null)
		{
			// incomplete levels fall back on using the end section
			isBossEnding = false;
		}
		StartCoroutine (EndSectionCR(isBossEnding));
    }
	
    IEnumerator EndSectionCR(bool boss)
    {
		// Replaces the next section at once if it is off-screen. Otherwise it polls each frame
		// until UpdateSections has made the end or boss section the next one.
		if (nextSection.bounds.min.y > maxScreenY)
		{
			nextSection.Active(false);
			SetLastSection(boss);
			StackNextSection();
			nextSection.Active(true);
		}
		else
		{
			showEndSection = true;
			if (boss)
			{
				while (nextSection.settings.type != SectionType.Boss)
				{
					yield return null;
				}
			}
			else
            {
				while (nextSection.settings.type != SectionType.End)
				{
					yield return null;
				}
			}
        }
        StartCoroutine (ExitPositioningCR(boss));
    }

    public void SetOverlappingSprites()
    {
        return;
    }

    /// <summary>
    /// Reactivates and forgets the hidden sprites, and does nothing when the list was never
    /// created.
    /// </summary>
    public void UnhideHiddenSprites()
    {
        if (HiddenSprites == null)
            return;

        foreach (SpriteRenderer sr in HiddenSprites)
        {
            sr.gameObject.SetActive(true);
        }

        HiddenSprites.Clear();
    }

    public void FlipEntrance(bool flip)
    {
        foreach (SpriteRenderer spriteRen in EntranceSpriteRenderers)
        {
            spriteRen.flipY = flip;
        }
    }

	/// <summary>
	/// Waits until the final section's top edge reaches the screen top, then snaps it to that edge.
	/// Turning off useRelativeSpeed stops UpdateSections from moving it further.
	/// </summary>
	IEnumerator ExitPositioningCR(bool boss)
	{
		float finalY = maxScreenY;
		if (boss)
		{
			while (bossSection.bounds.max.y > finalY)
			{
				yield return null;
			}
			bossSection._Transform.position = new Vector3(ExitPosEnd.x, finalY - bossSection.bounds.extents.y, bossSection._Transform.position.z);
		}
		else
		{
			while (endSection.bounds.max.y > finalY)
			{
				yield return null;
			}
			endSection._Transform.position = new Vector3(ExitPosEnd.x, finalY - endSection.bounds.extents.y, endSection._Transform.position.z);
		}
		ExitDone = true;
		Game.PlayerM.useRelativeSpeed = false;
	}
	
    /// <summary>
    /// Orders by id ascending, so id 2 compared with id 5 gives -1 and equal ids give 0.
    /// </summary>
    public int CompareTo(object obj)
	{
        Enviro otherEnviro = obj as Enviro;
        if (id == otherEnviro.id)
            return 0;
        if (id < otherEnviro.id)
            return -1;
        else
            return 1;
    }
}
