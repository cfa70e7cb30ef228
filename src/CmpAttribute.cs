using UnityEngine;

/// <summary>
/// One row of the all-attributes popup: the attribute's name, description and current display value.
/// </summary>
public class CmpAttribute : MonoBehaviour
{
	private UILabel labelName;
	private UILabel labelDesc;
	private UILabel labelValue;

	private void Awake()
	{
		labelName = transform.FindChild("labelName").GetComponent<UILabel>();
		labelDesc = transform.FindChild("labelDesc").GetComponent<UILabel>();
		labelValue = transform.FindChild("labelValue").GetComponent<UILabel>();
	}

	public void SetContents(AttributeDef def, PopupAllAttributes popup)
	{
		labelName.text = def.name;
		labelDesc.text = def.desc;
		labelValue.text = Game.UI.GetAttribDisplayValue(def.attrib).ToString();
	}
}
