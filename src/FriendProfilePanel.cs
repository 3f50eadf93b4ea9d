/*
 * Copies a UserFriend's name, grouped rating and profile texture into the panel; without a texture
 * the previous picture is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendProfilePanel : MonoBehaviour
{
    [SerializeField]
    private Text name;

    [SerializeField]
    private Image profileImage;
    
    [SerializeField]
    private Text rating;

    public void SetFriendInfo(UserFriend userFriend)
    {
        Debug.Log("SetfrinedInfo : " + userFriend.name + "," + userFriend.rating + "," + userFriend.firebaseId);
        this.name.text = userFriend.name;
        // N0 adds group separators and no decimals, for example 12345 shows as "12,345" under an
        // English culture.
        this.rating.text = userFriend.rating.ToString("N0");
        var texture = userFriend.profile;
        if (texture != null)
        {
            this.profileImage.sprite = Sprite.Create(texture,
                new Rect(0, 0, texture.width, texture.height),
                Vector2.zero);
        }
    }
}
