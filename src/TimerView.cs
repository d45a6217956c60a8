using System;
using UnityEngine;

/// <summary>
/// Shows the time left of one timer (a booster's) in a label, refreshed every frame; empty once
/// the timer has run out.
/// </summary>
public class TimerView : MonoBehaviour
{
	public ETimer timer;
	public UILabel labelTime;

	/// <summary>
	/// Public because the coin shop starts its timer views by hand; calling it again only
	/// refreshes the label.
	/// </summary>
	public void Start()
	{
		UpdateLabel();
	}

	void Update()
	{
		UpdateLabel();
	}

	void UpdateLabel()
	{
		TimeSpan left = TimerManager.TimeLeft(timer);
		if (left.TotalSeconds <= 0)
			labelTime.text = string.Empty;
		else
			labelTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
