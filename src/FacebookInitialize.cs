/*
 * Initializes the Facebook SDK if needed, and records app activation whenever no user is logged
 * in.
 */
using Facebook.Unity;
using UnityEngine;

public class FacebookInitialize : MonoBehaviour {

	public static void Initialize(){
		if(!FB.IsInitialized)
		{
			Debug.Log("FB NOT Initialized");
			FB.Init( () => {
				if(!FB.IsLoggedIn)
				{
					FB.ActivateApp();
				}
			});
		}
		else
		{
			if(!FB.IsLoggedIn)
			{
				FB.ActivateApp();
			}
		}


	}
}
