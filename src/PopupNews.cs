/*
 * Caches the date, title and scrolling description labels in Awake; SetContents writes the three
 * strings and so needs Awake to have run.
 */
using UnityEngine;

public class PopupNews : MonoBehaviour {

	private UILabel labelDate;
	private UILabel labelTitle;
	private UILabel labelDesc;

	private void Awake()
	{
		labelDate = transform.FindChild("containerBG").transform.FindChild("labelDate").GetComponent<UILabel>();
		labelTitle = transform.FindChild("containerBG").transform.FindChild("labelTitle").GetComponent<UILabel>();
		labelDesc = transform.FindChild("containerBG").transform.FindChild("scrollView").transform.FindChild("labelDesc").GetComponent<UILabel>();
	}
	
	public void SetContents(string _date, string _title, string _desc)
	{
		labelDate.text = _date;
		labelTitle.text = _title;
		labelDesc.text = _desc;
	}
	
}
