/*
 * Shows one player row in a friend or world ranking list. SetFirebaseId starts an asynchronous
 * lookup of name and rating, fills the labels and a UserFriend record, then starts a profile image
 * download from one of two sources chosen by the form of the id. The owning panel reads
 * gotFriendInfo to learn when the lookup has finished and sets the rank badge through SetRanking.
 * A click hands the filled UserFriend to whatever friendAction the panel assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendCell : MonoBehaviour
{
    [SerializeField]
    private Text userName;

    [SerializeField]
    private Text userRank;

    [SerializeField]
    private Image userImage;

    [SerializeField]
    private Text rankingNumber;

    [SerializeField]
    private RawImage rankingImage;

    [SerializeField]
    private Texture2D yellowRankingTexture;

    [SerializeField]
    private Texture2D whiteRankingTexture;

    /// <summary>
    /// Replaced by a new instance on every SetFirebaseId call; the lookup callbacks write name,
    /// rating and profile into whichever instance the field holds when they run.
    /// </summary>
    public UserFriend friendInfo;

    public int index = -1;

    /// <summary>
    /// Set once the name and rating have arrived, or the lookup has failed; the list panels wait on
    /// this flag for every cell before showing them.
    /// </summary>
    public bool gotFriendInfo;

    public Action<UserFriend> friendAction;

    public Image UserImage()
    {
        return userImage;
    }

    private void SetUserName(string name)
    {
        friendInfo.name = name;
        userName.text = name;
    }

    private void SetUserRating(int rating)
    {
        friendInfo.rating = rating;
        userRank.text = rating.ToString("N0");
    }

    /// <summary>
    /// Returns the number after a leading "ID", or -1 when the id lacks that prefix or the rest
    /// does not parse as an int; for example "ID12" gives 12 and "xID12" gives -1.
    /// </summary>
    private int CPUIndex(string firebaseId)
    {
        // CPU
        if (firebaseId.IndexOf("ID") == 0)
        {
            string normalID = firebaseId.Remove(0, 2);
            int cpuIndex;
            if (int.TryParse(normalID, out cpuIndex))
            {
                return cpuIndex;
            }
        }

        return -1;
    }

    public void SetFirebaseId(string firebaseId)
    {
        this.friendInfo = new UserFriend(firebaseId);
        FirebaseFriend.GetFriendInfo(firebaseId, delegate(string name, string fbid, int rating)
        {
            SetUserName(name);
            SetUserRating(rating);

            // Any index other than -1 selects the CPU download by number; every other id fetches
            // the image stored under the id itself.
            var cpuIndex = CPUIndex(firebaseId);
            Debug.Log("friend info : " + firebaseId + ", " + name + ", " + fbid + "," + cpuIndex);
            // CPUは別のfirebase storageからダウンロード
            if (cpuIndex != -1)
            {
                FirebaseStorageIO.Instance().CPUProfileDownload(cpuIndex,
                    delegate(Texture2D texture)
                    {
                        if (texture != null)
                        {
                            friendInfo.profile = texture;
                            // A zero pivot anchors the sprite at its bottom-left corner; on a null
                            // texture the previous sprite stays.
                            userImage.sprite = Sprite.Create(texture,
                                new Rect(0, 0, texture.width, texture.height),
                                Vector2.zero);
                        }
                        else
                        {
                            Debug.Log("failed CPUProfileImage");
                        }
                    });
            }
            else
            {
                FirebaseStorageIO.ProfileDownload(firebaseId,
                    delegate(Texture2D texture)
                    {
                        if (texture != null)
                        {
                            friendInfo.profile = texture;
                            userImage.sprite = Sprite.Create(texture,
                                new Rect(0, 0, texture.width, texture.height),
                                Vector2.zero);
                        }
                        else
                        {
                            Debug.Log("failed GetUserProfileImage");
                        }
                    });
            }
            // Set once the labels are filled, without waiting for the image download, so the panel
            // may show the row before its picture arrives.
            gotFriendInfo = true;
        },
        delegate()
        {
            // A failed lookup is done too, so the panels do not wait on it for ever.
            gotFriendInfo = true;
        });
    }

    public void FriendButtonClicked()
    {
        ZenneNixSoundManager.Instance().PlaySoundClick();
        // The click sound plays regardless; the action runs only when one is assigned and a
        // non-empty name has been stored, which skips rows whose name is still unset.
        if (friendAction != null && friendInfo != null && !string.IsNullOrEmpty(friendInfo.name))
        {
            friendAction(friendInfo);
        }
    }

    public void SetRanking(int ranking)
    {
        rankingNumber.text = ranking.ToString();
        // Ranks 3 and below, including 0 or negatives, get the yellow badge; 4 and up get the
        // white one.
        if (ranking <= 3)
        {
            rankingImage.texture = yellowRankingTexture;
        }
        else
        {
            rankingImage.texture = whiteRankingTexture;
        }
    }
}
