/*
 * Checks Firebase dependencies in Awake. When they are available, it initializes Facebook and
 * signs in anonymously unless a user is already signed in. Otherwise it only shows the Firebase
 * error panel. Sign-in results are only logged.
 */
using Firebase;
using UnityEngine;

/// <summary>
/// 起動時のログイン。Firebase が使えればサインイン (前回のユーザーがいなければ匿名) し、
/// 使えなければ FirebaseErrorPanel を出す。
/// </summary>
public class LoginManager : MonoBehaviour {

	[SerializeField]
	private FirebaseErrorPanel firebaseErrorPanel;

	private static LoginManager manager;
	public static LoginManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<LoginManager>();
		}
		return manager;
	}

	/// <summary>
	/// Start より前にサインインしておき、BattleInfoManager のバージョンチェックに間に合わせる。
	/// </summary>
	void Awake() {
		if (FirebaseApp.CheckDependencies() == DependencyStatus.Available) {
			LoginInitialize();
		} else {
			firebaseErrorPanel.gameObject.SetActive(true);
		}
	}

	public void LoginInitialize() {
		FacebookInitialize.Initialize();

		// A user kept from an earlier session is reused, so no new anonymous account is made.
		if (FirebaseLogin.IsLogined()) {
			return;
		}
		FirebaseLogin.AnonymousLogin(() => {
			Debug.Log("anonymous login : " + FirebaseLogin.CurrentUserId());
		}, () => {
			Debug.Log("anonymous login failed");
		});
	}
}
