/*
 * Shows the replay panel only when the game is not in battle mode.
 */
using UnityEngine;

public class GameFotterPanel : MonoBehaviour
{
	[SerializeField]
	private ReplayPanel replayPanel;

	[SerializeField]
	private Player playerPanel;

	public void SetMode(bool isBattleMode)
	{
		replayPanel.gameObject.SetActive(!isBattleMode);
	}
}
