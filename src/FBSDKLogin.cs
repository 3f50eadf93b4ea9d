/*
 * Drives a Facebook sign-in followed by a Firebase sign-in, then fills the local user profile from
 * Facebook. Login initializes the SDK when needed and starts LoginImpl, which requests read
 * permissions. On a usable token it hands the token to FirebaseLogin, and on success
 * GetUserNameAndImage runs the name, picture and friend requests one after another. Each step
 * reports the first problem through onFailed with a FailedType and stops the chain, and onSuccess
 * fires only after all three steps finish.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Facebook.Unity;
using System.Collections;

public class FBSDKLogin : MonoBehaviour
{
	
	/// <summary>
	/// Cached by Instance after the first lookup.
	/// </summary>
	static FBSDKLogin manager;

	public static FBSDKLogin Instance ()
	{
		if (manager == null) {
			// The scene must contain an object tagged Manager that has this component on itself or
			// on a child.
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<FBSDKLogin> ();
		}
		return manager;
	}

	#region Public Variable

	/// <summary>
	/// Reason handed to onFailed; the login chain stops at the first one reported.
	/// </summary>
	public enum FailedType
	{
		IsAlreadyLogined,
		CannotGetAccessToken,
		LoginError,
		LoginCancelled,
		FailedGetUserName,
		FailedGetUserImage,
		FailedGetFriend,
		FailedFirebaseLogin,
	}

	#endregion

	#region Public Function

	public void Login (Action onSuccess, Action<FailedType> onFailed)
	{
		if (AccessToken.CurrentAccessToken != null) {
			Debug.Log ("FB AccessToken : " + AccessToken.CurrentAccessToken.ToString ());
		}
		// Before the SDK is ready, login starts from the Init callback.
		if (!FB.IsInitialized) {
			Debug.Log ("FB NOT Initialized");
			FB.Init (() => {
				if (!FB.IsLoggedIn) {
					FB.ActivateApp ();
					StartCoroutine (LoginImpl (onSuccess, onFailed));
				}
			});
		} else {
			if (!FB.IsLoggedIn) {
				FB.ActivateApp ();
				StartCoroutine (LoginImpl (onSuccess, onFailed));
			} else {
				// Reached only when the SDK was already initialized and a session exists.
				onFailed (FailedType.IsAlreadyLogined);
			}
		}
	}

	#endregion

	/// <summary>
	/// The coroutine itself ends at once; the outcome arrives later through the
	/// LogInWithReadPermissions callback.
	/// </summary>
	IEnumerator LoginImpl (Action onSuccess, Action<FailedType> onFailed)
	{
		if (!FB.IsLoggedIn) {
			Debug.Log ("LoginImpl");
			FBCFlatLogin.ReadyLogin();
			var list = new List<string> ();
			list.Add ("public_profile");
			list.Add ("email");
			list.Add ("user_friends");
			FB.LogInWithReadPermissions (list, result => {
				Debug.Log ("LoginImpl2");
				// Checked before Error and Cancelled, so a result lacking a token reports
				// CannotGetAccessToken even when Error or Cancelled is also set.
				if(result.AccessToken==null){
					onFailed(FailedType.CannotGetAccessToken);
					return;
				}
				Debug.Log ("LoginImpl3");
				if (!string.IsNullOrEmpty (result.Error)) {
					onFailed (FailedType.LoginError);
					return;
				}
				Debug.Log ("LoginImpl4");
				if (result.Cancelled) {
					onFailed (FailedType.LoginCancelled);
					return;
				}
				Debug.Log ("LoginSuccess1");
				// The Facebook token and user id go to the Firebase sign-in, and the profile steps
				// start only in its success callback.
				FirebaseLogin.FacebookLogin (result.AccessToken.TokenString, result.AccessToken.UserId, () => {
					Debug.Log ("LoginSuccess2");
					StartCoroutine (GetUserNameAndImage (onSuccess, onFailed));
				}, () => {
					onFailed (FailedType.FailedFirebaseLogin);
				});
			});
		}
		yield break;
	}

	/// <summary>
	/// Collects the id field of every entry in the response's data list and stores the ids under
	/// the current Firebase user's id before reporting success.
	/// </summary>
	void GetFriends (Action onSuccess, Action onFailed)
	{
		FB.API ("/me/friends", HttpMethod.GET, result => {
			Debug.Log ("GetFriends" + result.RawResult);
			if (string.IsNullOrEmpty (result.Error) && !result.Cancelled) {
				IList<System.Object> friendList = result.ResultDictionary ["data"] as IList<System.Object>;
				var friendsList = new List<string> ();
				foreach (var entry in friendList) {
					var friend = entry as IDictionary;
					var fId = friend ["id"] as string;
					friendsList.Add (fId);
				}
				// Needs a signed-in Firebase user; here it is reached only through
				// GetUserNameAndImage, which starts after the Firebase login callback succeeded.
				FirebaseIO.SetUserFacebookFriends (Firebase.Auth.FirebaseAuth.DefaultInstance.CurrentUser.UserId, friendsList);
				onSuccess ();
			} else {
				onFailed ();
			}
		});
	}

	/// <summary>
	/// Runs the three requests strictly in order, polling once per frame on flags set by their
	/// callbacks. A failure callback reports its FailedType before the loop sees the flag and ends
	/// the coroutine, so onFailed is called once and onSuccess never.
	/// </summary>
	IEnumerator GetUserNameAndImage (Action onSuccess, Action<FailedType> onFailed)
	{
		// Waits one frame before the first request.
		yield return null;

		bool isSuccessGetUserName = false;
		bool isFailedGetUserName = false;
		GetUserName (() => {
			isSuccessGetUserName = true;
		}, () => {
			onFailed (FailedType.FailedGetUserName);
			isFailedGetUserName = true;
		});
		while (true) {
			if (isSuccessGetUserName) {
				break;
			}
			if (isFailedGetUserName) {
				yield break;
			}
			yield return null;
		}

		bool isSuccessGetUserImage = false;
		bool isFailedGetUserImage = false;
		GetUserProfileImage (() => {
			isSuccessGetUserImage = true;
		}, () => {
			onFailed (FailedType.FailedGetUserImage);
			isFailedGetUserImage = true;
		});
		while (true) {
			if (isSuccessGetUserImage) {
				break;
			}
			if (isFailedGetUserImage) {
				yield break;
			}
			yield return null;
		}

		bool isSuccessGetFriend = false;
		bool isFailedGetFriend = false;
		GetFriends (() => {
			isSuccessGetFriend = true;
		}, () => {
			onFailed (FailedType.FailedGetFriend);
			isFailedGetFriend = true;
		});
		while (true) {
			if (isSuccessGetFriend) {
				break;
			}
			if (isFailedGetFriend) {
				yield break;
			}
			yield return null;
		}

		onSuccess ();
	}

	/// <summary>
	/// Asks for a 200 by 200 picture with redirect off, so the response carries the image URL in
	/// data.url instead of the image itself.
	/// </summary>
	void GetUserProfileImage (Action onSuccess, Action onFailed)
	{
		FB.API ("me/picture?width=200&height=200&redirect=false", HttpMethod.GET, (result) => {
			if (string.IsNullOrEmpty (result.Error) && !result.Cancelled) {
				IDictionary data = result.ResultDictionary ["data"] as IDictionary;
				string photoUrl = data ["url"] as string;
				StartCoroutine (fetchProfilePic (photoUrl, onSuccess, onFailed));
			} else {
				onFailed ();
			}
		});
	}

	/// <summary>
	/// A failed download reports failure and keeps no picture.
	/// </summary>
	IEnumerator fetchProfilePic (string url, Action onSuccess, Action onFailed)
	{
		WWW www = new WWW (url);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			onFailed ();
			yield break;
		}
		Texture2D profilePic = www.texture;

		// The picture is stored locally and a smaller copy saved before success is reported; the
		// upload starts only after onSuccess returns.
		UserInfoManager.Instance ().SetProfileImage (profilePic, true);
		TextureScaleAdjuster.CreateAndSaveSmallProfileImage (profilePic);

		yield return null;
		onSuccess ();

		FirebaseStorageIO.ProfileUpload ();
    }

    /// <summary>
    /// Builds "first last" and stores it locally and in Firebase, unless a name is already stored,
    /// in which case nothing changes but success is still reported.
    /// </summary>
    void GetUserName(Action onSuccess, Action onFailed) {
        FB.API("/me?fields=first_name,last_name", HttpMethod.GET, result => {
            if (string.IsNullOrEmpty(result.Error) && !result.Cancelled) {
                var firstName = result.ResultDictionary["first_name"] as string;
                var lastName = result.ResultDictionary["last_name"] as string;
                var userName = firstName + " " + lastName;
				if(UserInfoManager.Instance().HasUserName()){
				}else
				if(userName.Length <= 15){
					UserInfoManager.Instance().SetUserName(userName);
                	FirebaseIO.ChangeName(userName);
				}else if(firstName.Length <= 15){
					UserInfoManager.Instance().SetUserName(firstName);
                	FirebaseIO.ChangeName(firstName);
				}else{
					var newName = firstName.Substring(0,15);
					UserInfoManager.Instance().SetUserName(newName);
                	FirebaseIO.ChangeName(newName);
				}
                
                onSuccess();
            } else {
                onFailed();
            }

        });
    }
}
