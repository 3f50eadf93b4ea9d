/*
 * Lets the player retry after a Firebase dependency check: OK checks again and starts login only
 * when dependencies are available.
 */
using Firebase;
using Firebase.Auth;
using Firebase.Database;
using UnityEngine;

public class FirebaseErrorPanel : MonoBehaviour {

	public void OKButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlaySoundClick();

		DependencyStatus dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
		Debug.Log("dependency : " + dependencyStatus);

		// 依存性が正常ならLoginInitializeを
		if(dependencyStatus == DependencyStatus.Available)
		{
			LoginManager.Instance().LoginInitialize();
			gameObject.SetActive(false);
		}
		else
		{
			// The panel stays open while the asynchronous repair runs, so OK can be pressed again
			// to check again.
			Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => { return; });
		}
	}
}
