/*
 * Fills an NGUIPopup with a title, description and icon sprite name, and stores an optional
 * callback in the inherited callBack field.
 */
using UnityEngine;
using System;


public class PopupInfo : NGUIPopup {

	private UILabel labelTitle;
	private UILabel labelDesc;
	private UISprite spriteIcon;
	
	public override void Awake()
	{
		base.Awake();
		
		labelTitle = transform.FindChild("containerBG").FindChild("labelTitle").GetComponent<UILabel>();
		labelDesc = transform.FindChild("containerBG").FindChild("labelDesc").GetComponent<UILabel>();
		spriteIcon = transform.FindChild("containerBG").FindChild("spriteIcon").GetComponent<UISprite>();
	}

	public void SetValues(string _title, string _desc, string _iconName, Action _callback = null, bool _showClose = false)
	{
		labelTitle.text = _title;
		labelDesc.text = _desc;
		spriteIcon.spriteName = _iconName;
		callBack = _callback;
		
		// Without a buttonClose child, _showClose has no effect.
		if(transform.FindChild("buttonClose") != null)
			transform.FindChild("buttonClose").gameObject.SetActive(_showClose);
	}
}
