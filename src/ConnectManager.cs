/*
 * Checks network reachability every three seconds of frame time and shows the connection panel
 * only while there is no connection; IsUsableInternet answers the same question on demand.
 */
using UnityEngine;

/// <summary>
/// ネット接続のチェックをしてくれます。
/// </summary>
public class ConnectManager : MonoBehaviour {

    //シングルトン。
	private static ConnectManager manager;
	/// <summary>
	/// Looks up the component under the object tagged "Manager" once and caches it.
	/// </summary>
	public static ConnectManager Instance() {

		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<ConnectManager>();
		}

		return manager;
	}

    [SerializeField]
    GameObject wifiConnectionPanel;

    float time;

    /// <summary>
    /// 毎フレーム監視するテストのためにSingletonの対象外。
    /// </summary>
    void Update() {
        time += Time.deltaTime;
        if (time >= 3f) {
            // Resetting to zero instead of subtracting 3 drops any excess time, so checks come at
            // least three seconds apart.
            time = 0f;
            switch (Application.internetReachability) {
                case NetworkReachability.NotReachable:
                wifiConnectionPanel.SetActive(true);
                    break;
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                wifiConnectionPanel.SetActive(false);
                    break;
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                wifiConnectionPanel.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// 接続状態なら true。
    /// </summary>
    /// <returns></returns>
    public bool IsUsableInternet() {
        switch (Application.internetReachability) {
            case NetworkReachability.NotReachable:
                return false;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                return true;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                return true;
        }
        // Only NotReachable gives false; this return covers any other value.
        return true;
    }

}
