/*
 * Keeps a saved list of friend IDs the player has beaten, each ID once, so the victory count is
 * the number of distinct friends beaten.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class FriendRecordManager : MonoBehaviour {

    //シングルトン。
    private static FriendRecordManager manager;
    public static FriendRecordManager Instance() {

        if (manager == null) {
            manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<FriendRecordManager>();
        }

        return manager;
    }

    string friendListKey = "FriendRecordFriendListKey";

    /// <summary>
    /// 取得。
    /// </summary>
    public List<string> GetFriends() {

        if (ObscuredPrefs.HasKey(friendListKey)) {

            // Each call builds a new list, so changes to it are kept only after they are passed to
            // SetFriends.
            return new List<string>(PlayerPrefsX.GetStringArray(friendListKey));

        } else {

            return new List<string>();

        }

    }

    /// <summary>
    /// 設定。上書き。
    /// </summary>
    /// <param name="friends"></param>
    public void SetFriends(List<string> friends) {

        PlayerPrefsX.SetStringArray(friendListKey, friends.ToArray());

    }

    public int GetFriendVictoryNumber() {
        return GetFriends().Count;
    }

    public void Victory(string friendFirebaseId) {

        var lst = GetFriends();

        // A linear scan. An ID already present leaves the saved list untouched; otherwise the
        // whole array is rewritten with the ID appended.
        foreach(var id in lst) {
            if (id == friendFirebaseId) {
                //すでに記録済みのIDなら追加しない。
                return;
            }
        }

        lst.Add(friendFirebaseId);
        SetFriends(lst);
    }
}
