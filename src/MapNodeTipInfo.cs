using UnityEngine;

/// <summary>
/// A tip line shown by the tip component (UIManager.ShowTipText): its text, how many seconds it
/// stays up unless closed first, and the icon shown beside it.
/// </summary>
public class MapNodeTipInfo {

	public string text;
	public float duration;
	public string iconName;

	public MapNodeTipInfo(string _text, float _duration, string _iconName)
	{
		text = _text;
		duration = _duration;
		iconName = _iconName;
	}
}
