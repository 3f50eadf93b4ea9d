/*
 * Fetches another Facebook user's profile picture through the instance found by Instance.
 * GetUserProfileImage asks the Graph API for the picture URL, then fetchProfilePic downloads it
 * and hands the texture to onSuccess.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookFriend : MonoBehaviour {

	static FacebookFriend manager;

	public static FacebookFriend Instance(){
		if(manager == null){
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<FacebookFriend>();
		}
		return manager;
	}

	public void GetUserProfileImage (string fbUserId, Action<Texture2D> onSuccess, Action onFailed)
	{
		// Without a Facebook session the call returns at once and neither callback runs.
		if(!FB.IsLoggedIn){//ログインしていないとエラーするので
			Debug.Log("not facebook logged in : "+fbUserId);
			return;
		}
		string str = fbUserId +"/picture?width=200&height=200&redirect=false";
		Debug.Log("api : "+str);
		FB.API (str, HttpMethod.GET, (result) => {
			Debug.Log("result : "+ result.RawResult);
			if (string.IsNullOrEmpty (result.Error) && !result.Cancelled) {
				IDictionary data = result.ResultDictionary ["data"] as IDictionary;
				string photoUrl = data ["url"] as string;
				Debug.Log("PhotoURL : " + photoUrl);
				StartCoroutine (fetchProfilePic (photoUrl, onSuccess, onFailed));
			} else {
				onFailed();
			}
		});
	}

	IEnumerator fetchProfilePic (string url, Action<Texture2D> onSuccess, Action onFailed){
		WWW www = new WWW (url);
		yield return www;
		if (!string.IsNullOrEmpty (www.error)) {
			// The request is disposed on both paths before a callback runs; the texture already
			// taken from it is what onSuccess receives.
			www.Dispose ();
			onFailed ();
			yield break;
		}
		Texture2D profilePic = www.texture;
		www.Dispose ();
		Debug.Log("profilePic width : "+profilePic.width+", height : "+profilePic.height+", type : " + profilePic.format + ", length : " + profilePic.GetRawTextureData().Length);

		onSuccess(profilePic);
	}
}
