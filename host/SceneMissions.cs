// The host's scene builder: the missions.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	/// <summary>
	/// The mission page (five inactive cell templates under one list; template 0 carries the daily
	/// mission header) and the menu footer, whose mission tab opens the page (MissionPanel.Show).
	/// </summary>
	static void BuildMissions(GameObject canvas)
	{
		var panel = Make("MissionPanel", canvas, typeof(MissionPanel));
		var list = Make("CellList", panel);
		var templates = new List<MissionCell>();
		for (int i = 0; i < 5; i++)
		{
			// Each cell's parts are its own (FillAll would link the first instance of a game type).
			var cell = Make("MissionCell" + i, list, typeof(MissionCell), typeof(MissionCellAnimation));
			Set(cell.GetComponent<MissionCell>(), "missionProgressPanel", Make("MissionProgressPanel", cell, typeof(MissionProgressPanel)).GetComponent<MissionProgressPanel>());
			Set(cell.GetComponent<MissionCell>(), "missionTargetPanel", Make("MissionTargetPanel", cell, typeof(MissionTargetPanel)).GetComponent<MissionTargetPanel>());
			Set(cell.GetComponent<MissionCell>(), "missionCellAnimation", cell.GetComponent<MissionCellAnimation>());
			// The reward shows on the claim button, or greyed on its disabled twin.
			var get = Make("getButton", cell, typeof(Image), typeof(Button));
			var disable = Make("disableButton", cell, typeof(Image));
			Set(cell.GetComponent<MissionCell>(), "getButton", get.GetComponent<Button>());
			Set(cell.GetComponent<MissionCell>(), "disableButton", disable.GetComponent<Image>());
			Set(cell.GetComponent<MissionCell>(), "coinText", Make("coinText", get, typeof(Text)).GetComponent<Text>());
			Set(cell.GetComponent<MissionCell>(), "disableCoinText", Make("disableCoinText", disable, typeof(Text)).GetComponent<Text>());
			if (i == 0)
			{
				var daily = Make("DailyMissionPanel", cell, typeof(DailyMissionPanel)).GetComponent<DailyMissionPanel>();
				Set(daily, "missionCell", cell.GetComponent<MissionCell>());
				Set(cell.GetComponent<MissionCell>(), "dailyMissionPanel", daily);
			}
			cell.SetActive(false);
			templates.Add(cell.GetComponent<MissionCell>());
		}
		Set(panel.GetComponent<MissionPanel>(), "cellTemplates", templates);

		var footer = Make("FooterPanel", canvas, typeof(FooterPanel));
		var tab = Make("MissionButton", footer, typeof(Image), typeof(Button));
		tab.GetComponent<Button>().onClick.AddListener(panel.GetComponent<MissionPanel>().Show);
	}

	static void LinkMissions()
	{
		Link("MissionPanel.fotterPanel", "Canvas/FooterPanel");
	}
}
