/*
 * Minigame HUD widget showing arrow count, time, score and a centred message, with child lookups
 * done lazily by Initialize, which each method that touches them calls first. Pop methods pass a
 * container to its UIObject.SetScaleEffect for a brief scale pulse, colour methods tint a label
 * and restore it after a period, and the text methods show, fade or time out the message through
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class CmpArrowGame : UIObject {
	
	UIWidget containerArrows;
	UIWidget containerTime;
	UIWidget containerScore;
	UIWidget containerText;
	[System.NonSerialized]
	public UILabel labelTime;
	[System.NonSerialized]
	public UILabel labelArrows;
	[System.NonSerialized]
	public UILabel labelScore;
	[System.NonSerialized]
	public UILabel[] labelText = new UILabel[2];
	UISprite spriteTime;
	
	/// <summary>
	/// Guards Initialize so the child lookups run only once.
	/// </summary>
	bool initialized = false;
	/// <summary>
	/// Seconds FadeTextRoutine takes to run t from 0 to 1; set by SetTextFading just before it
	/// starts the routine.
	/// </summary>
	float fadeDelay = 0f;
	
	public void Initialize() {
		if (!initialized) {
			initialized = true;
			containerArrows = transform.FindChild("containerArrows").GetComponent<UIWidget>();
			containerTime = transform.FindChild("containerTime").GetComponent<UIWidget>();
			containerScore = transform.FindChild("containerScore").GetComponent<UIWidget>();
			containerText = transform.FindChild("containerText").GetComponent<UIWidget>();
			labelArrows = containerArrows.transform.FindChild("labelArrows").GetComponent<UILabel>();
			labelTime = containerTime.transform.FindChild("labelTime").GetComponent<UILabel>();
			labelScore = containerScore.transform.FindChild("labelScore").GetComponent<UILabel>();
			labelText[0] = containerText.transform.FindChild("label").GetComponent<UILabel>();
			labelText[1] = labelText[0].transform.FindChild("labelShadow").GetComponent<UILabel>();
			spriteTime = containerTime.transform.FindChild("spriteTimeFill").GetComponent<UISprite>();
		}
	}

	
	/// <summary>
	/// Passes duration, amount and the label's transform to the container's own UIObject, so each
	/// container must carry one.
	/// </summary>
	private void PopContainer(UIWidget container, UILabel label, float duration, float amount) {
		if (!initialized) {
			Initialize();
		} 
		UIObject obj = container.GetComponent<UIObject>();
		obj.SetScaleEffect(duration, amount, label.transform);
	}
	
	
	public void PopTextLabel() {
		Initialize();
		PopContainer(containerText, labelText[0], 0.05f, 0.2f);
	}
	
	public void PopArrowLabel() {
		Initialize();
		PopContainer(containerArrows, labelArrows, 0.05f, 0.1f);
	}
	
	public void PopScoreLabel() {
		Initialize();
		PopContainer(containerScore, labelScore, 0.05f, 0.2f);	
	}
	
	public void PopTimeLabel() {
		Initialize();
		PopContainer(containerTime, labelTime, 0.1f, 0.5f);
	}
	
	/// <summary>
	/// Tints the label for period seconds, then puts back the colour it had when the routine began.
	/// </summary>
	IEnumerator SetLabelColorForPeriodRoutine(UILabel label, float period, Color color) {
		if (!initialized) {
			Initialize();
		} 
		// If the label already shows this colour nothing is saved or restored, so an overlapping
		// call with the same colour exits and the first call's restore still brings back the
		// original.
		if (label.color == color) {
			yield break;
		}
		Color previousColor = label.color;
		label.color = color;
		yield return new WaitForSeconds(period);
		label.color = previousColor;
	}
	
	public void SetTimeColorForPeriod(float period, Color color) {
		if (!initialized) {
			Initialize();
		} 
		StartCoroutine(SetLabelColorForPeriodRoutine(labelTime, period, color));
	}
	
	public void SetArrowsColorForPeriod(float period, Color color) {
		if (!initialized) {
			Initialize();
		} 
		StartCoroutine(SetLabelColorForPeriodRoutine(labelArrows, period, color));
	}
	
	public void SetArrowValue(int value) {
		if (!initialized) {
			Initialize();
		} 
		labelArrows.text = "x" + value.ToString();
	}
	
	public void SetTimeValue(int value, int totalTime) {
		if (!initialized) {
			Initialize();
		} 
		labelTime.text = value.ToString();
		// Fill is the share of the total left, e.g. 15 of 60 gives 0.25.
		spriteTime.fillAmount = (float)value / (float)totalTime;
	}	
	
	public void SetScoreValue(int value) {
		if (!initialized) {
			Initialize();
		} 
		labelScore.text = value.ToString();
	}	
	
	public void ResetText() {
		if (!initialized) {
			Initialize();
		} 
		SetText(string.Empty, 0f);
	}
	
	/// <summary>
	/// Shows the text at alpha 0 and full scale, then starts the fade by name so StopFading can
	/// stop it.
	/// </summary>
	public void SetTextFading(string text, float delay) {
		if (!initialized) {
			Initialize();
		} 
		SetText(text, 0f);
		containerText.cachedTransform.localScale = Vector3.one;
		fadeDelay = delay;
		StartCoroutine("FadeTextRoutine");
	}
	
	/// <summary>
	/// Raises alpha from 0 to 1 while shrinking the container from scale 1 toward 0 over fadeDelay
	/// seconds, then leaves it opaque at scale 0.1.
	/// </summary>
	IEnumerator FadeTextRoutine() {
		if (!initialized) {
			Initialize();
		} 
		float t = 0f;
		while (t < 1f) {
			// With fadeDelay 0.5 and 0.02 s frames, t rises 0.04 per frame and ends after about 25
			// frames; Lerp clamps t above 1, so the last frame lands on exactly 1.
			t += (Time.deltaTime / fadeDelay);
			float tValue = Mathf.Lerp(0f, 1f, t);
			containerText.alpha  = tValue;
			containerText.cachedTransform.localScale = new Vector3(1f - tValue, 1f -tValue, 1f);
			yield return null;
		}
		containerText.alpha = 1f;
		containerText.cachedTransform.localScale = new Vector3(0.1f,0.1f,0.1f);
	}
	
	/// <summary>
	/// Stops any running fade first so it cannot overwrite the alpha and scale set here, then
	/// clears the text through ResetText after showPeriod seconds.
	/// </summary>
	public void SetTextForPeriod(string text, float showPeriod, float size = 1) {
		if (!initialized) {
			Initialize();
		}
		StopFading();
		SetText(text, 1f, size);
		StartCoroutine( ClearTextRoutine(showPeriod) );
	}
	
	IEnumerator ClearTextRoutine(float delay) {
		if (!initialized) {
			Initialize();
		} 
		yield return new WaitForSeconds(delay);
		ResetText();
	}
	
	/// <summary>
	/// Writes the text to both the label and its shadow so they stay matched; size scales only x
	/// and y.
	/// </summary>
	public void SetText(string text, float alpha, float size = 1) {
		if (!initialized) {
			Initialize();
		} 
		containerText.alpha = alpha;
		containerText.cachedTransform.localScale = new Vector3(size,size,1f);
		foreach (UILabel l in labelText) {
			l.text = text;
		}
	}
	
	
	/// <summary>
	/// Stops only the name-started FadeTextRoutine; colour and clear routines keep running.
	/// </summary>
	public void StopFading() {
		StopCoroutine("FadeTextRoutine");
	}
	
}
