/*
 * Switches the screen between modes. SetMode records the mode, shows only that mode's panel (the
 * game panel serves Game, Replay and Watching), then starts that mode's work: matching on Connect,
 * GameManager.GameStart on Game. Other code reaches it through Instance, which finds it once under
 * the object tagged "Manager" and caches it.
 */
using UnityEngine;

/// <summary>
/// 画面のモード。モードごとのパネルを出し、そのモードに要るものを始める。
/// </summary>
public class ModeManager : MonoBehaviour {

	private static ModeManager manager;
	public static ModeManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<ModeManager>();
		}
		return manager;
	}

	public enum Mode {
		TopBattle,
		Friend,
		Connect,
		Game,
		Replay,
		Watching,
	}

	[SerializeField] GameObject topBattlePanel;
	[SerializeField] GameObject friendPanel;
	[SerializeField] ConnectPanel connectPanel;
	[SerializeField] GamePanel gamePanel;

	Mode mode = Mode.TopBattle;

	void Start() {
		SetMode(Mode.TopBattle);
	}

	public Mode GetMode() {
		return mode;
	}

	public void SetMode(Mode mode) {
		this.mode = mode;
		topBattlePanel.SetActive(mode == Mode.TopBattle);
		friendPanel.SetActive(mode == Mode.Friend);
		connectPanel.gameObject.SetActive(mode == Mode.Connect);

		// 盤を見せるモード。対戦の時だけアイテムの覆いを使う
		bool isBoard = mode == Mode.Game || mode == Mode.Replay || mode == Mode.Watching;
		gamePanel.gameObject.SetActive(isBoard);
		if (isBoard) {
			gamePanel.SetMode(mode == Mode.Game);
		}

		// This runs after the panels are switched, so the connect panel is already active when
		// StartConnect is called. The panel and the matching get the same friend-battle flag.
		if (mode == Mode.Connect) {
			connectPanel.StartConnect(GameManager.Instance().isFriendBattle);
			PhotonMatchingManager.Instance().StartMatching(GameManager.Instance().isFriendBattle);
		} else if (mode == Mode.Game) {
			GameManager.Instance().GameStart();
		}
	}
}
