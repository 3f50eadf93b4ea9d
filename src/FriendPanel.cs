/*
 * Runs the two-tab friends screen. Each tab rebuilds its list by destroying old cells, fetching
 * ids, cloning a template cell per id, and then waiting in a coroutine until every cell reports
 * its lookup done before hiding the spinner and showing the rows. The Showning flags keep a tab
 * from starting a second fetch while one is in flight; they clear once the cells are created or
 * the fetch fails, not when the coroutine ends. isFriendTabActive remembers the chosen tab across
 * Show calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendPanel : MonoBehaviour
{
	[SerializeField]
	private FriendHeaderPanel friendHeaderPanel;

	[SerializeField]
	private FriendCell cellTemplate;

	[SerializeField]
	private FriendCell worldCellTemplate;

	[SerializeField]
	private GameObject activityIndicator;

	[SerializeField]
	private FriendInvitationPanel friendInvitationPanel;

	[SerializeField]
	private ItemPanel itemPanel;

	[SerializeField]
	private ScrollRect friendListScrollView;

	[SerializeField]
	private ScrollRect worldListScrollView;

	private bool isFriendTabShown;

	private bool isFriendTabShowning;

	private bool isWorldTabShown;

	private bool isWorldTabShowning;

	private bool isFriendTabActive = true;

	private List<FriendCell> friendCellList = new List<FriendCell>();

	private List<FriendCell> worldCellList = new List<FriendCell>();

	public void FriendTabButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		isFriendTabActive = true;
		friendListScrollView.gameObject.SetActive(true);
		worldListScrollView.gameObject.SetActive(false);
		RefreshFriendView();

		friendHeaderPanel.Show(isFriendTabActive);
	}

	public void WorldTabButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		isFriendTabActive = false;

		friendListScrollView.gameObject.SetActive(false);
		worldListScrollView.gameObject.SetActive(true);
		RefreshWorldView();

		friendHeaderPanel.Show(isFriendTabActive);
	}

	
	public void RefreshButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
		// Always rebuilds the friend list, whichever tab is active.
		RefreshFriendView();
	}

	public void InvitationButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		ShareImage.Share();
	}

	private void RefreshWorldView()
	{
		if(isWorldTabShowning) return;

		isWorldTabShowning = true;

		foreach (var cell in worldCellList)
		{
			// Immediate destruction removes the old rows from the hierarchy before the clones are
			// added under the same parent.
			DestroyImmediate(cell.gameObject);
		}

		worldCellList.Clear();

		activityIndicator.gameObject.SetActive(true);
		FirebaseRanking.GetRankingIds(delegate(List<string> rankingIds)
		{
			Debug.Log("ranking count : " + rankingIds.Count);

			for (int i = 0; i < rankingIds.Count; i++)
			{
				string firebaseId = rankingIds[i];
				var cell = Instantiate(worldCellTemplate, worldCellTemplate.transform.parent);
				cell.index = i;
				cell.SetFirebaseId(firebaseId);
				cell.SetRanking(i + 1);
				worldCellList.Add(cell);
				
				// World rows get an empty action, so a tap only plays the click sound.
				cell.friendAction = delegate(UserFriend info)
				{
				};
			}

			StartCoroutine(ActivateWorldCellList());
			isWorldTabShown = true;
			isWorldTabShowning = false;
		},
		delegate()
		{
			activityIndicator.gameObject.SetActive(false);
			isWorldTabShown = true;
			isWorldTabShowning = false;
		});
	}

	private void RefreshFriendView()
	{
		if(isFriendTabShowning) return;

		isFriendTabShowning = true;
        
        foreach (var cell in friendCellList)
        {
            DestroyImmediate(cell.gameObject);
        }

        friendCellList.Clear();

		activityIndicator.gameObject.SetActive(true);
		FirebaseFriend.GetFriendsId(delegate(List<string> friends)
		{
			Debug.Log("friends count : " + friends.Count);

			for (int i = 0; i < friends.Count; i++)
			{
				string firebaseId = friends[i];
				var cell = Instantiate(cellTemplate, cellTemplate.transform.parent);
				cell.index = i;
				cell.SetFirebaseId(firebaseId);
				friendCellList.Add(cell);
				
				cell.friendAction = delegate(UserFriend info)
				{
                        // The cell variable is declared inside the loop, so each closure keeps its
                        // own row.
                        itemPanel.SetUserFriendInfo(info, cell.UserImage().gameObject);
						itemPanel.Show(CPULevel.Type.Random);
				};
			}

			StartCoroutine(SortFriendCellList());
			isFriendTabShown = true;
			isFriendTabShowning = false;
		},
		delegate()
		{
			activityIndicator.gameObject.SetActive(false);
			isFriendTabShown = true;
			isFriendTabShowning = false;
		});
	}

	private IEnumerator ActivateWorldCellList()
	{
		// Polls once per frame until every cell has gotFriendInfo set; with no cells it finishes
		// at once. Rows keep their fetch order and the ranks set at creation.
		while (true)
		{
			bool isSortable = true;
			foreach (var cell in worldCellList)
			{
				if (!cell.gotFriendInfo)
				{
					isSortable = false;
					break;
				}
			}

			if (isSortable)
			{
				break;
			}
			yield return null;
		}
		activityIndicator.gameObject.SetActive(false);

		for (int i = 0; i < worldCellList.Count; i++)
		{
			worldCellList[i].gameObject.SetActive(true);
		}
	}

	private IEnumerator SortFriendCellList()
	{
		while (true)
		{
			bool isSortable = true;
			foreach (var cell in friendCellList)
			{
				if (!cell.gotFriendInfo)
				{
					isSortable = false;
					break;
				}
			}

			if (isSortable)
			{
				break;
			}
			yield return null;
		}
		// Sorts ascending by rating; each row is then moved to the top in turn, so the highest
		// rating ends first. For ratings 900, 1500, 1200 the order becomes 900, 1200, 1500, given
		// ranks 3, 2, 1, and 1500 is placed last, at the top.
		friendCellList.Sort(CompareByRating);
		activityIndicator.gameObject.SetActive(false);

		for (int i = 0; i < friendCellList.Count; i++)
		{
			var cell = friendCellList[i];
			cell.transform.SetAsFirstSibling();
			cell.SetRanking(friendCellList.Count - i);
			cell.gameObject.SetActive(true);
		}
	}
	
	private static int CompareByRating(FriendCell a, FriendCell b)
	{
		return a.friendInfo.rating - b.friendInfo.rating;
	}

	public void Show()
	{
		// Closes any item panel left open, since friend rows open it on tap.
		this.itemPanel.gameObject.SetActive(false);

		friendHeaderPanel.Show(isFriendTabActive);

		if (isFriendTabActive)
		{
			// Skipped while a fetch is running, so reopening the screen keeps the list that is
			// being built.
			if(!isFriendTabShowning) RefreshFriendView();
		}
		else
		{
			if(!isWorldTabShowning) RefreshWorldView();
		}
	}

	public void RankingButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();
	}
}
