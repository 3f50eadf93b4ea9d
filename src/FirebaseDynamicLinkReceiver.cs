/*
 * Reads the app's launch URL at start and on each resume, extracts an id from it, and stores any
 * non-empty id in FirebaseFriendReservation.reservationId.
 */
using Firebase;
using UnityEngine;
using Facebook.Unity;

public class FirebaseDynamicLinkReceiver : MonoBehaviour
{


	void Start ()
	{
		Debug.Log ("FirebaseDynamicLinkReceiver Start()");
		Firebase.FirebaseApp.Create ();
		var urlStr = URLSchemeUtility.getURLScheme ();
		var id = URLSchemeUtility.GetID (urlStr);
		if (!string.IsNullOrEmpty (id)) {
			FirebaseFriendReservation.reservationId = id;
		}
		Debug.Log ("URLSchemeString On Start : " + urlStr + ", " + id);
	}

	void OnApplicationPause (bool status)
	{
		Debug.Log ("FirebaseDynamicLinkReceiver OnApplicationPause()");
		// status is false on resume, so the URL is read again then; an empty id leaves an earlier
		// reservation in place.
		if (!status) {
			var urlStr = URLSchemeUtility.getURLScheme ();
			Debug.Log ("FirebaseDynamicLinkReceiver : " + urlStr);
			var id = URLSchemeUtility.GetID (urlStr);
			if (!string.IsNullOrEmpty (id)) {
				FirebaseFriendReservation.reservationId = id;
			}
			Debug.Log ("URLSchemeString On OnApplicationPause : " + urlStr + ", " + id);

		}
	}
}
