/*
 * Static helpers that send Firebase Analytics events for logins, sharing, purchases, treasures,
 * missions and match outcomes. Each method sends one event with at most two parameters, item name
 * and value, except StartBattle and Result, which may send several events in one call. The
 * purchase events for blocks and skills read data from their collection managers to attach an
 * experience value.
 */
using UnityEngine;
using Firebase.Analytics;

public class FirebaseAnalyticsLogger : MonoBehaviour
{
	/// <summary>
	/// Passed to Result as the item name; only Finish leads on to the Black_Num and White_Num
	/// events.
	/// </summary>
	public enum ResultType
	{
		Finish,
		TimeUp,
		ConnectLoss,
		GiveUp
	}

	/// <summary>
	/// The item id carries the Firebase user id, and the item name tells a Facebook login from an
	/// anonymous one.
	/// </summary>
	public static void Login (bool isFacebook, string firebaseId)
	{
		FirebaseAnalytics.LogEvent (
			FirebaseAnalytics.EventLogin,
			new Parameter (FirebaseAnalytics.ParameterItemId, firebaseId),
			new Parameter (FirebaseAnalytics.ParameterItemName, isFacebook ? "FacebookLogin" : "AnonymouslyLogin")
		);
	}

	public static void StartApp ()
	{
		FirebaseAnalytics.LogEvent (
			
			"StartApp"
		);
	}

	public static void TutorialEnd ()
	{
		FirebaseAnalytics.LogEvent (
			FirebaseAnalytics.EventTutorialComplete
		);
	}

	public static void FacebookInvite (string name)
	{
		FirebaseAnalytics.LogEvent (
			"Invite_Facebook",
			new Parameter (FirebaseAnalytics.ParameterItemName, name)
		);
	}

	public static void LineShare (string name)
	{
		FirebaseAnalytics.LogEvent (
			"Share_Line",
			new Parameter (FirebaseAnalytics.ParameterItemName, name)
		);
	}

	public static void FacebookShare (string name)
	{
		FirebaseAnalytics.LogEvent (
			"Share_Facebook",
			new Parameter (FirebaseAnalytics.ParameterItemName, name)
		);
	}

	public static void TwitterShare (string name)
	{
		FirebaseAnalytics.LogEvent (
			"Share_Twitter",
			new Parameter (FirebaseAnalytics.ParameterItemName, name)
		);
	}

	public static void Movie (string name)
	{
		FirebaseAnalytics.LogEvent (
			"Movie",
			new Parameter (FirebaseAnalytics.ParameterItemName, name)
		);
	}

	public static void Review (string name)
	{
		FirebaseAnalytics.LogEvent (
			"Review",
			new Parameter (FirebaseAnalytics.ParameterItemName, name)
		);
	}

	public static void GetFlagTreasure ()
	{
		FirebaseAnalytics.LogEvent (
			"GetFlagTreasure"
		);
	}

	public static void GetScoreTreasure ()
	{
		FirebaseAnalytics.LogEvent (
			"GetScoreTreasure"
		);
	}

	public static void PurchaseBlock (BlockType.CardType cardType)
	{
		// Looks the block up to send its cardExp as the event value, so the manager must return a
		// card for this type.
		var card = BlockCollectionManager.Instance ().GetBlock (cardType);
		FirebaseAnalytics.LogEvent (
			"PurchaseBlock",
			new Parameter (FirebaseAnalytics.ParameterItemName, cardType.ToString ()),
			new Parameter (FirebaseAnalytics.ParameterValue, card.cardExp)
		);
	}

	public static void PurchaseSkill (SkillType.Type skillType)
	{
		// The skill's exp goes out as the event value, so the manager must return a skill for this
		// type.
		var skill = SkillCollectionManager.Instance ().GetSkill (skillType);

		FirebaseAnalytics.LogEvent (
			"PurchaseSkill",
			new Parameter (FirebaseAnalytics.ParameterItemName, skillType.ToString ()),
			new Parameter (FirebaseAnalytics.ParameterValue, skill.exp)
		);
	}


	public static void PurchaseTreasure (TreasureType.Type treasureType)
	{
		FirebaseAnalytics.LogEvent (
			"PurchaseTreasure",
			new Parameter (FirebaseAnalytics.ParameterItemName, treasureType.ToString ())
		);
	}

	public static void GetTreasure (TreasureType.Type treasureType)
	{
		FirebaseAnalytics.LogEvent (
			"GetNormalTreasure",
			new Parameter (FirebaseAnalytics.ParameterItemName, treasureType.ToString ())
		);
	}

	public static void TimeShortening (TreasureType.Type treasureType, int coin)
	{
		FirebaseAnalytics.LogEvent (
			"PurchaseSkill",
			new Parameter (FirebaseAnalytics.ParameterItemName, treasureType.ToString ()),
			new Parameter (FirebaseAnalytics.ParameterValue, coin)
		);
	}

	public static void GetMission (Mission mission)
	{
		FirebaseAnalytics.LogEvent (
			"GetMission",
			new Parameter (FirebaseAnalytics.ParameterItemName, mission.missionType.ToString ()),
			new Parameter (FirebaseAnalytics.ParameterValue, mission.missionTarget)
		);
	}

	public static void StartBattle (bool isCPU, bool isFriendBattle, bool item1IsActive, bool item2IsActive, bool item3IsActive)
	{
		// CPU takes precedence over friend when both flags are set: isCPU true with isFriendBattle
		// true gives "cpu". Each active item then adds one extra event tagged with the same battle
		// name.
		string battleName = "online";
		if (isFriendBattle) {
			battleName = "friend";
		}
		if (isCPU) {
			battleName = "cpu";
		}
		FirebaseAnalytics.LogEvent (
			"StartBattle",
			new Parameter (FirebaseAnalytics.ParameterItemName, battleName)
		);
		if (item1IsActive) {
			FirebaseAnalytics.LogEvent (
				"BattleItem1Use",
				new Parameter (FirebaseAnalytics.ParameterItemName, battleName)
			);
		}
		if (item2IsActive) {
			FirebaseAnalytics.LogEvent (
				"BattleItem2Use",
				new Parameter (FirebaseAnalytics.ParameterItemName, battleName)
			);
		}
		if (item3IsActive) {
			FirebaseAnalytics.LogEvent (
				"BattleItem3Use",
				new Parameter (FirebaseAnalytics.ParameterItemName, battleName)
			);
		}
	}

	public static void Result (bool isWin, ResultType resultType, float black, float white, bool isCPU, bool isFriend)
	{
		// The side is inferred from the counts: a win with black above white logs Win_Black, and a
		// loss with black above white logs Lose_White. Ties count as white on a win and as black
		// on a loss.
		if (isWin) {
			if (black > white) {
				FirebaseAnalytics.LogEvent (
					"Win_Black",
					new Parameter (FirebaseAnalytics.ParameterItemName, resultType.ToString ())
				);
			} else {
				FirebaseAnalytics.LogEvent (
					"Win_White",
					new Parameter (FirebaseAnalytics.ParameterItemName, resultType.ToString ())
				);
			}
		} else {
			if (black > white) {
				FirebaseAnalytics.LogEvent (
					"Lose_White",
					new Parameter (FirebaseAnalytics.ParameterItemName, resultType.ToString ())
				);
			} else {
				FirebaseAnalytics.LogEvent (
					"Lose_Black",
					new Parameter (FirebaseAnalytics.ParameterItemName, resultType.ToString ())
				);
			}
		}

		// Counts are logged only for finished games, and then only on a win or in a CPU game; a
		// lost online game that finished sends no counts.
		if (resultType != ResultType.Finish)
			return;

		if (isWin || isCPU) {
			FirebaseAnalytics.LogEvent (
				"Black_Num",
				new Parameter (FirebaseAnalytics.ParameterValue, black)
			);

			FirebaseAnalytics.LogEvent (
				"White_Num",
				new Parameter (FirebaseAnalytics.ParameterValue, white)
			);
		}

	}
}
