// Stand-in for Firebase Auth. The "auth" object of the services file's "firebase" section gives the user ids:
// "anonymousUserId" for an anonymous sign-in, "facebookUsers" {Facebook id: user id} for a Facebook sign-in
// (else "facebook-" + the Facebook id); a provider missing from "providers" (when listed) fails, as does no network.
// The signed-in user is kept on the device (PlayerPrefs), so it survives a relaunch.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Facebook.Unity;
using Stubs;
using UnityEngine;

namespace Firebase.Auth
{
	public class FirebaseUser
	{
		public string UserId { get; private set; }

		internal FirebaseUser(string userId)
		{
			UserId = userId;
		}
	}

	public class Credential
	{
		internal string facebookToken;
	}

	public static class FacebookAuthProvider
	{
		public static Credential GetCredential(string accessToken)
		{
			return new Credential { facebookToken = accessToken };
		}
	}

	public class FirebaseAuth
	{
		const string UserKey = "Firebase.Auth.CurrentUserId";
		static readonly FirebaseAuth instance = new FirebaseAuth();

		public static FirebaseAuth DefaultInstance { get { return instance; } }

		public FirebaseUser CurrentUser
		{
			get
			{
				var id = PlayerPrefs.GetString(UserKey, "");
				return id == "" ? null : new FirebaseUser(id);
			}
		}

		public ImmediateTask<FirebaseUser> SignInAnonymouslyAsync()
		{
			return SignIn("anonymous", () => (string)Auth()["anonymousUserId"] ?? "anonymous");
		}

		public ImmediateTask<FirebaseUser> SignInWithCredentialAsync(Credential credential)
		{
			return SignIn("facebook", () =>
			{
				var token = AccessToken.CurrentAccessToken;
				if (token == null || token.TokenString != credential.facebookToken)
				{
					throw new Exception("The Facebook access token is not valid.");
				}
				var users = Auth()["facebookUsers"] as JsonObject;
				return (users != null ? (string)users[token.UserId] : null) ?? "facebook-" + token.UserId;
			});
		}

		static JsonObject Auth()
		{
			return ServiceData.Section("firebase")["auth"] as JsonObject ?? new JsonObject();
		}

		ImmediateTask<FirebaseUser> SignIn(string provider, Func<string> userId)
		{
			return new ImmediateTask<FirebaseUser>(() =>
			{
				var providers = Auth()["providers"] as JsonArray;
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					throw new Exception("A network error has occurred.");
				}
				if (providers != null && !providers.Any(p => (string)p == provider))
				{
					throw new Exception("The " + provider + " sign-in provider is disabled.");
				}
				var user = new FirebaseUser(userId());
				PlayerPrefs.SetString(UserKey, user.UserId);
				Debug.Log("Firebase Auth: signed in (" + provider + ") as " + user.UserId);
				return user;
			});
		}
	}
}
