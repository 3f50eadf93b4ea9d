/*
 * Stores battle state in ObscuredPrefs so that a battle abandoned by killing or backgrounding the
 * app is scored as a loss, and compares the installed app version with a remotely fetched one.
 * StartBattle stores the ratings, color and mode, and EndBattle clears the in-battle flag. If the
 * flag is still set at Awake, or when the app resumes after five or more seconds away, Defeat
 * records the rating change and result before clearing it. VersionCheck runs once the tutorial is
 * finished and the user is logged in; it shows the force-update panel or clears game records when
 * the version has risen.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BattleInfoManager : MonoBehaviour {

	[SerializeField] ForceUpdatePanel forceUpdatePanel;

	/// <summary>
	/// OnBattleKey holds 0 for no battle, 1 for an offline battle and 2 for an online one, as
	/// written by StartBattle and EndBattle and read by the two IsOn checks.
	/// </summary>
	private string OnBattleKey = "BattleInfoManager.OnBattleKey";
	private string OnBattleTimeKey = "BattleInfoManager.OnBattleTimeKey";
	private string player1IsBlackKey = "BattleInfoManager.Player1IsBlackKey";
	private string Player1RatingKey = "BattleInfoManager.Player1RatingKey";
	private string Player2RatingKey = "BattleInfoManager.Player2RatingKey";
	private string friendBattleKey = "BattleInfoManager.FriendBattleKey";
	private string PreviousVersionKey = "PreviousVersionKey";

	private static BattleInfoManager manager;
	
	public static BattleInfoManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag ("Manager").GetComponentInChildren<BattleInfoManager> ();
		}
		return manager;
	}

	/// <summary>
	/// A set flag at this point means the last session left a battle without calling EndBattle.
	/// That battle is scored as a loss without reloading, since the scene is only now loading.
	/// </summary>
	void Awake() {
		//	バトル中に破棄されたか？
		if (IsOnBattle ()) {
			Defeat (false);
		}
	}

	void Start() {
		if (TutorialManager.Instance().IsTutorialFinish() == false) {
			return;
		}
		VersionCheck ();
	}

	/// <summary>
	/// Returns before scoring while the tutorial is unfinished. The loss is recorded before
	/// EndBattle clears the flag, because DefeatProccess still reads IsOnOnlineBattle.
	/// </summary>
	private void Defeat(bool reload) {
		if (TutorialManager.Instance().IsTutorialFinish() == false) {
			return;
		}
		//	敗北処理
		DefeatProccess();
		//	バトル終了
		EndBattle();

		//	リロード
		if (reload) {
			ReloadLevel ();
		}
	}

	private void VersionCheck () {
		
		//　ログインしていない場合はバージョンチェックしない
		if(FirebaseLogin.IsLogined() == false) {
			return;
		}

		forceUpdatePanel.gameObject.SetActive(false);
		//アプリのversion取得
		Version currentVersion = VersionUtility.GetCurrentAppVersion();

		//firebaseのversion取得
		System.Action<Version> onLatestVersion = new System.Action<Version>((Version latestVersion) => {

			Debug.Log("currentVersion : " + currentVersion.ToString());
			Debug.Log("latestVersion : " + latestVersion.ToString());

			//現在のアプリのバージョンと比較
			Version latest = latestVersion;
			// Only Major and Minor are compared. Latest 2.0 against current 1.9, or 1.4 against
			// 1.3, shows the panel; 1.3.5 against 1.3.0 does not.
			if (latest.Major > currentVersion.Major) {
				forceUpdatePanel.gameObject.SetActive(true);
			}else if(latest.Major == currentVersion.Major &&  latest.Minor > currentVersion.Minor) {
				forceUpdatePanel.gameObject.SetActive(true);
			}
			else {
				//　キーがなければ何もしない
				if(ObscuredPrefs.HasKey(PreviousVersionKey)) {
					string loadVersion = ObscuredPrefs.GetString(PreviousVersionKey);
					Version loadPreviousVersion = new Version(loadVersion);
					Debug.Log("previous : " + loadPreviousVersion.Major + "," + loadPreviousVersion.Minor);
					if(loadPreviousVersion.Major < latest.Major) {
						Debug.Log("AllClean1");
						GameRecordManager.Instance().AllClear();
					}else if(loadPreviousVersion.Major == latest.Major && loadPreviousVersion.Minor < latest.Minor) {
						Debug.Log("AllClean2");
						GameRecordManager.Instance().AllClear();
					}else {
						Debug.Log("Not Clean");
					}
				}
			}
			// Runs on every branch, so the next comparison is made against the version installed
			// now.
			ObscuredPrefs.SetString(PreviousVersionKey, currentVersion.ToString());
			return;
		});
		System.Action error = new System.Action(() => {
			return;
		});

		// The result arrives through the callback. The error callback does nothing, leaving the
		// panel hidden and the saved version unchanged.
		VersionUtility.GetLatestAppVersion(onLatestVersion, error);
	}
	
	//	経過時間取得
	private DateTime LoadTime() {
		//	経過時間
		if (ObscuredPrefs.HasKey(OnBattleTimeKey) ) {
			string strTime = ObscuredPrefs.GetString(OnBattleTimeKey) ;
			return DateTime.FromBinary(System.Convert.ToInt64(strTime));
		}
		// With no saved time, MinValue makes the elapsed time in OnApplicationPause huge, so the
		// resume is treated as a long absence.
		return DateTime.MinValue;
	}

	void OnApplicationQuit() {		
		ObscuredPrefs.SetString(OnBattleTimeKey, DateTime.Now.ToBinary().ToString());
	}

	void OnApplicationPause(bool pause) {

		// The timestamp saved here and in OnApplicationQuit is what LoadTime returns on resume.
		if (pause) {
			ObscuredPrefs.SetString(OnBattleTimeKey, DateTime.Now.ToBinary().ToString());
		}else {

			//	チュートリアルが完了しているか？
			if (TutorialManager.Instance().IsTutorialFinish() == false) {
				return;
			}

			double alive = (DateTime.Now - LoadTime()).TotalSeconds;
			// A return within five seconds keeps the battle going: an offline battle's timer
			// restarts. This early return also skips the version check.
			if (alive < 5) {
				
				if (IsOnBattle() && !IsOnOnlineBattle()) {
					//	タイマー再開
					BattleTimeManager.Instance().ComeBackFromBackground();
				}
				return;
			}

			//	オンラインバトル中か？
			if (IsOnOnlineBattle()) {
				Debug.Log("Reloadlevel On ApplicationPause : " + PhotonConnectManager.Instance().IsInRoom() + "," + PhotonConnectManager.Instance().IsConnecting());
				//	ルームにいる場合はルームを退出した後リロードする（リロードすると退出じゃなくてルームが消える）
				if(PhotonConnectManager.Instance().IsInRoom()) {
					PhotonMatchingManager.Instance().LeaveRoom(false);
					Defeat(true);
				}else {
					//	ルームの作成・入室中の場合、自動入室が行われるのでリロードだけでOK
					Defeat(true);
				}
			} else if (IsOnBattle()) {
				Defeat(true);
			}

			VersionCheck();
		}
	}

	/// <summary>
	/// All four keys written by StartBattle must exist, otherwise nothing is recorded. A loss adds
	/// the delta from RatingCalculator, saves a Defeat result for the stored color and logs a
	/// connection-loss result.
	/// </summary>
	private void DefeatProccess() {
		//	自分のRatingを算出
		if (!ObscuredPrefs.HasKey (Player1RatingKey)) {
			return;
		}
		if (!ObscuredPrefs.HasKey (Player2RatingKey)) {
			return;
		}
		if (!ObscuredPrefs.HasKey (player1IsBlackKey)) {
			return;
		}
		if (!ObscuredPrefs.HasKey (friendBattleKey)) {
			return;
		}
		//	自分のレーティング
		var player1Rating = ObscuredPrefs.GetInt (Player1RatingKey);
		//	相手のレーティング
		var player2Rating = ObscuredPrefs.GetInt (Player2RatingKey);
		//	上昇レーティングの算出
		var upRating = RatingCalculator.CalcDefeatRating (player1Rating, player2Rating);
		//	更新
		RatingManager.Instance().UpRating(upRating);
		//	敗北リザルトの保存
		var player1IsBlack = ObscuredPrefs.GetInt (player1IsBlackKey) == 2;
		// player1IsBlackKey was stored as 2 for black and 1 for white.
		RecordManager.Instance ().SetResult (player1IsBlack, RecordManager.ResultType.Defeat);
		//	アナリティクスログ送信
		bool isRankbattle = !IsOnOnlineBattle ();
		var friendBattle = ObscuredPrefs.GetBool (friendBattleKey);
		FirebaseAnalyticsLogger.Result (false, FirebaseAnalyticsLogger.ResultType.ConnectLoss, 0, 0, isRankbattle, friendBattle);
	}

	/// <summary>
	/// Any nonzero mode counts, so an online battle also reports true here.
	/// </summary>
	public bool IsOnBattle() {
		return ObscuredPrefs.HasKey (OnBattleKey) && ObscuredPrefs.GetInt (OnBattleKey) != 0;
	}

	public bool IsOnOnlineBattle() {
		return ObscuredPrefs.HasKey (OnBattleKey) && (ObscuredPrefs.GetInt (OnBattleKey) == 2);
	}

	public void StartBattle(bool isOnlineBattle, int player1Rating, int player2Rating, bool player1IsBlack, bool isFriendBattle) {
		// Booleans are stored as 2 or 1 and read back by comparing with 2.
		ObscuredPrefs.SetInt (player1IsBlackKey, player1IsBlack ? 2 : 1);
		ObscuredPrefs.SetInt (OnBattleKey, isOnlineBattle ? 2 : 1);
		ObscuredPrefs.SetInt (Player1RatingKey, player1Rating);
		ObscuredPrefs.SetInt (Player2RatingKey, player2Rating);
		ObscuredPrefs.SetBool (friendBattleKey, isFriendBattle);
	}

	public void EndBattle() {
		ObscuredPrefs.SetInt (OnBattleKey, 0);
	}

	private void ReloadLevel() {
		Application.LoadLevel (Application.loadedLevelName);
	}

}
