using System;
using System.Globalization;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// 制限時間なし対戦の期間。期間はサービスの設定 (noLimitTimeBattle の start / end) から読む。
/// </summary>
public class NoLimitTimeBattleManager : MonoBehaviour
{
	private static NoLimitTimeBattleManager manager;

	public static NoLimitTimeBattleManager Instance()
	{
		if (manager == null)
		{
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<NoLimitTimeBattleManager>();
		}
		return manager;
	}

	// The end of the period the user has seen; kept until the end notice is shown.
	private const string PlayedPeriodEndKey = "NoLimitTimeBattleManager.PlayedPeriodEndKey";

	private static DateTime PeriodTime(string key)
	{
		JsonNode node = Stubs.ServiceData.Section("noLimitTimeBattle")[key];
		return node == null ? DateTime.MinValue : DateTime.Parse((string)node, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Online battles always keep their time limit.
	/// </summary>
	public bool IsNoLimitTimeBattle(bool isOnlineBattle = false)
	{
		DateTime now = DateTime.Now;
		DateTime end = PeriodTime("end");
		if (isOnlineBattle || now < PeriodTime("start") || now >= end)
		{
			return false;
		}
		PlayerPrefs.SetString(PlayedPeriodEndKey, end.ToString("o", CultureInfo.InvariantCulture));
		return true;
	}

	/// <summary>
	/// True once the period the user has seen has ended, until NotifyToUserAboutEndNoLimitTimeBattle.
	/// </summary>
	public bool ShouldNotifyToUserAboutEndNoLimitTimeBattle()
	{
		string playedEnd = PlayerPrefs.GetString(PlayedPeriodEndKey, "");
		return playedEnd != "" && DateTime.Now >= DateTime.Parse(playedEnd, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	public void NotifyToUserAboutEndNoLimitTimeBattle()
	{
		PlayerPrefs.SetString(PlayedPeriodEndKey, "");
	}
}
