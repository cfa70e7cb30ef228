using UnityEngine;
using System;

/// <summary>
/// Base of the popups that PopupManager opens with SetActivePopup. Subclasses look up their children
/// in Awake and fill themselves in Start or through their own setters.
/// </summary>
public class NGUIPopup : MonoBehaviour
{
	/// <summary>
	/// Set by the popup's own setters (PopupInfo.SetValues). PopupManager runs it when it removes
	/// this popup with its callbacks.
	/// </summary>
	[NonSerialized]
	public Action callBack;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Closes this popup. The active popup is closed through PopupManager, so its callbacks run; a
	/// popup that is not the active one is simply destroyed.
	/// </summary>
	public void Remove()
	{
		if (Game.PopupM.GetActivePopup() == gameObject)
		{
			Game.PopupM.RemoveActivePopup();
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
