/*
 * Shows a daily mission's title and a countdown to its time limit, recomputed every frame from
 * local time. Indexes 0 to 2 get a number after the title (index 0 shows 1). Once time runs out,
 * the label reads 00:00:00 and the mission cell is refreshed on every frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionPanel : MonoBehaviour
{
	[SerializeField] private Text title = null;
	[SerializeField] private Text leftTime = null;

	[SerializeField] private MissionCell missionCell = null;

	private Mission.DailyMissionInfo currentInfo = null;

	public void SetDailyMission(Mission.DailyMissionInfo info)
	{
		currentInfo = info;

		if (info.dailyMissionIndex > 2)
		{
			title.text = I2.Loc.ScriptLocalization.DAILY_MISSION;
		}
		else
		{
			title.text = I2.Loc.ScriptLocalization.DAILY_MISSION + (info.dailyMissionIndex + 1);
		}

		RectTransform rt = title.rectTransform;
		// The title box is resized to the text's preferred width so it fits the localized title.
		rt.sizeDelta = new Vector2(title.preferredWidth, rt.sizeDelta.y);

		TimeUpdate();
	}

	private void TimeUpdate()
	{
		if (currentInfo == null)
		{
			return;
		}

		TimeSpan left = currentInfo.timeLimit - System.DateTime.Now;
		if (left.TotalSeconds > 0)
		{
			leftTime.text = left.Hours.ToString("00") + ":" + left.Minutes.ToString("00") + ":" + left.Seconds.ToString("00");
		}
		else
		{
			leftTime.text = "00:00:00";
			missionCell.RefreshMissionPanel();
		}
	}

	void Update()
	{
		TimeUpdate();
	}
}
