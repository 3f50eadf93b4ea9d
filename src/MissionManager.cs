using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The current missions: the daily mission first, then one slot per chain of normal missions.
/// Claiming a normal mission moves its slot to the next mission of the chain; a chain that has
/// run out leaves the list. Progress of the total-win, total-flag and total-cell missions comes
/// from the battle results (SetResult) and starts from 0 with each mission.
/// </summary>
public class MissionManager : MonoBehaviour {

	//シングルトン。
	private static MissionManager manager;
	public static MissionManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<MissionManager>();
		}
		return manager;
	}

	// 枠ごとのミッションの列（種類, 目標, 報酬コイン）。
	static readonly Mission[][] Chains = {
		new Mission[] {
			new Mission(MissionType.Type.Rate, 1100, 10),
			new Mission(MissionType.Type.Rate, 1200, 10),
			new Mission(MissionType.Type.Rate, 1400, 20),
			new Mission(MissionType.Type.Rate, 1600, 20),
			new Mission(MissionType.Type.Rate, 1800, 30),
			new Mission(MissionType.Type.Rate, 2000, 30),
			new Mission(MissionType.Type.Rate, 2500, 50),
			new Mission(MissionType.Type.Rate, 3000, 50),
			new Mission(MissionType.Type.Rate, 4000, 100),
			new Mission(MissionType.Type.Rate, 5000, 100),
		},
		new Mission[] {
			new Mission(MissionType.Type.TotalVictory, 3, 10),
			new Mission(MissionType.Type.TotalFlag, 30, 10),
			new Mission(MissionType.Type.TotalCell, 200, 10),
			new Mission(MissionType.Type.TotalVictory, 10, 20),
			new Mission(MissionType.Type.TotalFlag, 100, 20),
			new Mission(MissionType.Type.TotalCell, 600, 20),
			new Mission(MissionType.Type.TotalVictory, 30, 50),
			new Mission(MissionType.Type.TotalFlag, 300, 50),
			new Mission(MissionType.Type.TotalCell, 2000, 50),
		},
		new Mission[] {
			new Mission(MissionType.Type.StraightVictory, 2, 10),
			new Mission(MissionType.Type.StraightVictory, 3, 20),
			new Mission(MissionType.Type.StraightVictory, 5, 30),
			new Mission(MissionType.Type.StraightVictory, 7, 50),
			new Mission(MissionType.Type.StraightVictory, 10, 100),
		},
		new Mission[] {
			new Mission(MissionType.Type.FriendNumber, 1, 10),
			new Mission(MissionType.Type.FriendNumber, 3, 20),
			new Mission(MissionType.Type.FriendNumber, 5, 30),
			new Mission(MissionType.Type.FriendNumber, 10, 50),
			new Mission(MissionType.Type.FriendNumber, 20, 100),
		},
	};

	// 枠ごとの、列の何番目か と 進捗。
	int[] steps = new int[Chains.Length];
	int[] currents = new int[Chains.Length];
	const string stepKey = "MissionManager.StepKey";
	const string currentKey = "MissionManager.CurrentKey";

	Mission dailyMission;

	void Awake() {
		Load();
		DailyMissionManager.Instance().Load();
	}

	public List<Mission> GetCurrentMission() {
		// 日替わりは期限を過ぎたら取り直す（DailyMissionManager が最初のミッションに戻す）。
		if (dailyMission == null || dailyMission.dailyMisionInfo.timeLimit < DateTime.Now) {
			dailyMission = DailyMissionManager.Instance().GetCurrentMission();
		}

		var missions = new List<Mission>();
		missions.Add(dailyMission);
		for (int slot = 0; slot < Chains.Length; slot++) {
			var mission = CurrentMission(slot);
			if (mission != null) {
				missions.Add(mission);
			}
		}
		return missions;
	}

	public void SetDailyMission(Mission mission) {
		dailyMission = mission;
	}

	/// <summary>
	/// The slot is found by the mission's kind (index is the cell's place in the list). Returns the
	/// next mission of the slot, or null when its chain has run out.
	/// </summary>
	public Mission Complete(Mission mission, int index) {
		int slot = Slot(mission.missionType);
		steps[slot]++;
		currents[slot] = 0;
		Save();
		return CurrentMission(slot);
	}

	/// <summary>
	/// Called with each battle result, with the same arguments as DailyMissionManager.SetResult.
	/// </summary>
	public void SetResult(bool isBlack, RecordManager.ResultType resultType, int flagNum, float cellNum) {
		for (int slot = 0; slot < Chains.Length; slot++) {
			var mission = CurrentMission(slot);
			if (mission == null) {
				continue;
			}
			if (mission.missionType == MissionType.Type.TotalVictory) {
				if (resultType == RecordManager.ResultType.Win) {
					currents[slot]++;
				}
			} else if (mission.missionType == MissionType.Type.TotalFlag) {
				currents[slot] += flagNum;
			} else if (mission.missionType == MissionType.Type.TotalCell) {
				currents[slot] += (int)cellNum;
			}
		}
		Save();
	}

	/// <summary>
	/// Whether one of the shown missions (the first five) can be claimed; the footer's mark.
	/// </summary>
	public bool HasClearableMission() {
		var missions = GetCurrentMission();
		for (int i = 0; i < missions.Count && i < 5; i++) {
			if (IsClearable(missions[i])) {
				return true;
			}
		}
		return false;
	}

	// MissionCell と同じ進捗で判定する。
	bool IsClearable(Mission mission) {
		if (mission.isDailyMission) {
			return mission.missionType != MissionType.Type.DailyComplete &&
				DailyMissionManager.Instance().GetCurrentValue() >= mission.missionTarget;
		}
		if (mission.missionType == MissionType.Type.Rate) {
			return RatingManager.Instance().GetRating() >= mission.missionTarget;
		} else if (mission.missionType == MissionType.Type.StraightVictory) {
			return MissionStraightVictoryManager.Instance().MaxStraightVictory >= mission.missionTarget;
		} else if (mission.missionType == MissionType.Type.FriendNumber) {
			return FriendRecordManager.Instance().GetFriendVictoryNumber() >= mission.missionTarget;
		}
		return mission.missionCurrent >= mission.missionTarget;
	}

	Mission CurrentMission(int slot) {
		if (steps[slot] >= Chains[slot].Length) {
			return null;
		}
		var m = Chains[slot][steps[slot]];
		var mission = new Mission(m.missionType, m.missionTarget, m.missionReward.rewardGold);
		mission.missionCurrent = currents[slot];
		return mission;
	}

	static int Slot(MissionType.Type type) {
		for (int slot = 0; slot < Chains.Length; slot++) {
			if (Array.Exists(Chains[slot], m => m.missionType == type)) {
				return slot;
			}
		}
		return 0;
	}

	void Save() {
		for (int slot = 0; slot < Chains.Length; slot++) {
			ObscuredPrefs.SetInt(stepKey + slot, steps[slot]);
			ObscuredPrefs.SetInt(currentKey + slot, currents[slot]);
		}
	}

	void Load() {
		for (int slot = 0; slot < Chains.Length; slot++) {
			steps[slot] = ObscuredPrefs.HasKey(stepKey + slot) ? ObscuredPrefs.GetInt(stepKey + slot) : 0;
			currents[slot] = ObscuredPrefs.HasKey(currentKey + slot) ? ObscuredPrefs.GetInt(currentKey + slot) : 0;
		}
	}
}
