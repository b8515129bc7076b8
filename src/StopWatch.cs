using UnityEngine;
using System;

/// <summary>
/// Counts the mission's time from Start on scaled time, so it stands still while paused, and keeps
/// it as minutes:seconds for the HUD, e.g. "01:05".
/// </summary>
[System.Serializable]
public class StopWatch : MonoBehaviour
{
	public static string labeltext;

	private float startTime;

	public virtual void Start()
	{
		startTime = Time.time;
	}

	public virtual void Update()
	{
		int seconds = (int)(Time.time - startTime);
		labeltext = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
