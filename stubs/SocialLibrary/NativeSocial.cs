// Stand-in for the native share plug-in (SocialLibrary): posts to Twitter, Facebook and LINE, the device's share sheet
// and Facebook app invitations. Each post or invitation is recorded in Sent and answered at once (Answer below), sent to
// the named object's method (UnitySendMessage) or to the callback.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SocialLibrary
{
	public static class NativeSocial
	{
		/// <summary>What the posts and invitations answer: this when set, else the services file's "socialLibrary"
		/// "answer", else "Result: Succeed" (the plug-in's success text).</summary>
		public static string Answer;

		static string Answered()
		{
			return Answer ?? (string)Stubs.ServiceData.Section("socialLibrary")["answer"] ?? "Result: Succeed";
		}

		/// <summary>Every post and invitation, as "service: text" (plus " [image]" when a picture is attached).</summary>
		public static readonly List<string> Sent = new List<string>();

		/// <summary>Posts the text (and the picture file) to the service: "twitter", "facebook", "line" or "share" (the
		/// share sheet). With a gameObjectName, the answer is sent to that object's callbackMethodName.</summary>
		public static void Post(string service, string text, string imagePath, string gameObjectName, string callbackMethodName)
		{
			Record(service, text, imagePath);
			if (!string.IsNullOrEmpty(gameObjectName))
			{
				var target = GameObject.Find(gameObjectName);
				if (target != null)
				{
					target.SendMessage(callbackMethodName, Answered());
				}
			}
		}

		/// <summary>Sends an app invitation through the service ("facebook") and hands the answer to onResult.</summary>
		public static void Invite(string service, string text, Action<string> onResult)
		{
			Record(service + " invite", text, null);
			if (onResult != null)
			{
				onResult(Answered());
			}
		}

		static void Record(string service, string text, string imagePath)
		{
			var entry = service + ": " + text + (string.IsNullOrEmpty(imagePath) ? "" : " [" + imagePath + "]");
			Sent.Add(entry);
			Debug.Log("SocialLibrary: " + entry);
		}
	}
}
