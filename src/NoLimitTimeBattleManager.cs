using System;
using System.Globalization;
using Firebase.Database;
using UnityEngine;

/// <summary>
/// 制限時間なし対戦の期間。期間は起動時に Realtime Database の noLimitTimeBattle (start / end) から読んでおく。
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

	// Read when the manager starts; no period until the database answers.
	private DateTime periodStart = DateTime.MinValue;
	private DateTime periodEnd = DateTime.MinValue;

	void Start()
	{
		FirebasePath.GetNoLimitTimeBattleRef().GetValueAsync().ContinueWith(task => {
			if (task.IsFaulted || !task.Result.Exists)
			{
				return;
			}
			periodStart = PeriodTime(task.Result, "start");
			periodEnd = PeriodTime(task.Result, "end");
		});
	}

	private static DateTime PeriodTime(DataSnapshot period, string key)
	{
		DataSnapshot node = period.Child(key);
		return node.Exists ? DateTime.Parse((string)node.GetValue(true), CultureInfo.InvariantCulture) : DateTime.MinValue;
	}

	/// <summary>
	/// Online battles always keep their time limit.
	/// </summary>
	public bool IsNoLimitTimeBattle(bool isOnlineBattle = false)
	{
		DateTime now = DateTime.Now;
		DateTime end = periodEnd;
		if (isOnlineBattle || now < periodStart || now >= end)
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
