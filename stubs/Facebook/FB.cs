// Stand-in for the Facebook SDK (Facebook.Unity): Init, login and Graph calls answered at once from the services
// file's "facebook" section: "account" {id, first_name, last_name, picture}, "token", "permissions" (those granted),
// "friends" [{id, name, picture}] (no picture: the silhouette), "login" ("ok", "cancel" or "error") and
// "failingCalls" (Graph paths such as "me/friends" that answer with an error). The session is kept on the device
// (PlayerPrefs) and restored by Init.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Stubs;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	/// <summary>
	/// The SDK's HttpMethod also has POST and DELETE; this stub has only GET.
	/// </summary>
	public enum HttpMethod
	{
		GET,
	}

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public class AccessToken
	{
		const string SessionKey = "Facebook.AccessToken";

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		internal string[] permissions;

		/// <summary>The saved session, once FB.Init has run.</summary>
		public static AccessToken CurrentAccessToken
		{
			get
			{
				var saved = PlayerPrefs.GetString(SessionKey, "").Split('|');
				if (!FB.IsInitialized || saved.Length != 3)
				{
					return null;
				}
				return new AccessToken { TokenString = saved[0], UserId = saved[1], permissions = saved[2].Split(',') };
			}
		}

		internal static void Save(string token, string userId, IEnumerable<string> permissions)
		{
			PlayerPrefs.SetString(SessionKey, token + "|" + userId + "|" + string.Join(",", permissions));
		}

		public override string ToString()
		{
			return "AccessToken(UserId: " + UserId + ", Permissions: " + string.Join(",", permissions) + ")";
		}
	}

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }

		public static Result Answer(JsonObject json)
		{
			return new Result { RawResult = json.ToJsonString(), ResultDictionary = (IDictionary<string, object>)ToObject(json) };
		}

		public static Result Failure(string message)
		{
			var result = Answer(new JsonObject { ["error"] = new JsonObject { ["message"] = message } });
			result.Error = message;
			return result;
		}

		static object ToObject(JsonNode node)
		{
			if (node is JsonObject)
			{
				return ((JsonObject)node).ToDictionary(p => p.Key, p => ToObject(p.Value));
			}
			if (node is JsonArray)
			{
				return ((JsonArray)node).Select(ToObject).ToList();
			}
			if (node == null)
			{
				return null;
			}
			var element = JsonSerializer.SerializeToElement(node);
			long number;
			if (element.ValueKind == JsonValueKind.Number)
			{
				return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
			}
			return element.ValueKind == JsonValueKind.String ? element.GetString() : (object)(element.ValueKind == JsonValueKind.True);
		}
	}

	public static class FB
	{
		static JsonObject initializedWith;

		static JsonObject Data()
		{
			return ServiceData.Section("facebook");
		}

		static JsonObject Account()
		{
			return Data()["account"] as JsonObject ?? new JsonObject();
		}

		static bool Offline()
		{
			return Application.internetReachability == NetworkReachability.NotReachable;
		}

		/// <summary>True after Init, until the host loads another services file (a new app start).</summary>
		public static bool IsInitialized { get { return initializedWith != null && initializedWith == Data(); } }

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// Unlike the SDK, which starts up asynchronously, this returns only after onInitComplete
		/// has run, and it ignores onHideUnity and authResponse.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			initializedWith = Data();
			Debug.Log("FB: initialized");
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>
		/// Only writes a log line; the SDK sends an app-activation event to Facebook.
		/// </summary>
		public static void ActivateApp()
		{
			Debug.Log("FB: app activated");
		}

		/// <summary>
		/// No login dialog is shown, unlike the SDK; the callback runs before this method returns.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Result result;
			var login = (string)Data()["login"] ?? "ok";
			if (!IsInitialized || Offline() || login == "error")
			{
				result = Result.Failure(IsInitialized ? "Login failed: the network or the account answered an error." : "FB.Init() has not been called.");
			}
			else if (login == "cancel")
			{
				result = Result.Answer(new JsonObject { ["cancelled"] = true });
				result.Cancelled = true;
			}
			else
			{
				var id = (string)Account()["id"];
				var token = (string)Data()["token"] ?? "standin-token-" + id;
				var file = Data()["permissions"] as JsonArray;
				var granted = (permissions ?? new string[0]).Where(p => file == null || file.Any(f => (string)f == p)).ToList();
				AccessToken.Save(token, id, granted);
				result = Result.Answer(new JsonObject
				{
					["access_token"] = token,
					["user_id"] = id,
					["granted_permissions"] = string.Join(",", granted),
				});
				result.AccessToken = AccessToken.CurrentAccessToken;
			}
			Debug.Log("FB: login " + (result.Error ?? (result.Cancelled ? "cancelled" : "succeeded")));
			if (callback != null)
			{
				callback(result);
			}
		}

		/// <summary>Answers "me" (its id and fields), "me/friends" and "ID/picture" (the account's or a friend's).</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			var result = Graph(query.Split('?')[0].Trim('/'), query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7).Split('&')[0] : "");
			Debug.Log("FB: API " + query + " -> " + result.RawResult);
			if (callback != null)
			{
				callback(result);
			}
		}

		static Result Graph(string path, string fields)
		{
			var token = AccessToken.CurrentAccessToken;
			var failing = Data()["failingCalls"] as JsonArray;
			if (token == null)
			{
				return Result.Failure("An active access token must be used to query information about the current user.");
			}
			if (Offline() || (failing != null && failing.Any(f => (string)f == path)))
			{
				return Result.Failure("(#2) Service temporarily unavailable");
			}
			var friends = Data()["friends"] as JsonArray ?? new JsonArray();
			var parts = path.Split('/');
			var subject = parts[0] == "me" ? token.UserId : parts[0];
			var person = subject == token.UserId ? Account() : friends.OfType<JsonObject>().FirstOrDefault(f => (string)f["id"] == subject);
			if (person == null)
			{
				return Result.Failure("(#803) Some of the aliases you requested do not exist: " + subject);
			}
			if (parts.Length == 1)
			{
				var answer = new JsonObject { ["id"] = subject };
				foreach (var field in fields.Split(',').Where(f => f.Length > 0 && person[f] != null))
				{
					answer[field] = person[field].DeepClone();
				}
				return Result.Answer(answer);
			}
			if (parts[1] == "picture")
			{
				var url = (string)person["picture"];
				return Result.Answer(new JsonObject
				{
					["data"] = new JsonObject
					{
						["height"] = 200, ["width"] = 200, ["is_silhouette"] = url == null,
						["url"] = url ?? "https://static.xx.fbcdn.net/rsrc.php/silhouette.jpg",
					},
				});
			}
			if (parts[1] == "friends" && subject == token.UserId && token.permissions.Contains("user_friends"))
			{
				var data = new JsonArray();
				foreach (var friend in friends.OfType<JsonObject>())
				{
					data.Add(new JsonObject { ["name"] = friend["name"]?.DeepClone(), ["id"] = friend["id"]?.DeepClone() });
				}
				return Result.Answer(new JsonObject { ["data"] = data, ["summary"] = new JsonObject { ["total_count"] = data.Count } });
			}
			return Result.Failure("(#100) Unsupported get request: " + path);
		}
	}
}
