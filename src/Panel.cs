using UnityEngine;

/// <summary>
/// Base of the full-screen panels that UIManager.ShowPanel switches between. ShowPanel activates the
/// panel's object and calls Init with an optional context; the panels override what they need.
/// </summary>
public class Panel : MonoBehaviour
{
	public virtual void Awake()
	{
	}

	/// <summary>
	/// Shows the panel. ctx carries the values the caller passed to ShowPanel, or is null.
	/// </summary>
	public virtual void Init(Context ctx = null)
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
