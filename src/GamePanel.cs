/*
 * Sets up the in-game overlays for battle or non-battle play and manages the give-up button.
 * SetMode chooses which cover panels show and resets the rest. Update re-evaluates the button
 * every frame from the current mode, the tutorial state and the game state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour 
{
    [SerializeField]
    private GameFotterPanel gameFotterPanel;

    [SerializeField]
    private GameObject enemyBlockCoverPanel;

    [SerializeField]
    private GameObject selfNextBlockCoverPanel;

    [SerializeField]
    private GameObject selfLeft0Cover;

    [SerializeField]
    private GameObject enemyLeft0Cover;

    [SerializeField]
    private Button giveupButton;

    [SerializeField]
    private GameObject player1ScorePanel;

    [SerializeField]
    private GameObject player2ScorePanel;

    #region publisher methods

    public void SetMode(bool isBattleMode)
    {
        gameFotterPanel.SetMode(isBattleMode);

        if (isBattleMode)
        {
            var itemSet = ItemManager.Instance().GetItemSet();
            // In battle, each cover is active unless the item set enables the matching visibility
            // item.
            enemyBlockCoverPanel.SetActive(!itemSet.IsItemEnable(ItemType.Type.VisibilityEnemyBlock));
            selfNextBlockCoverPanel.SetActive(!itemSet.IsItemEnable(ItemType.Type.VisibilityNextBlock));
        }
        else
        {
            enemyBlockCoverPanel.SetActive(false);
            selfNextBlockCoverPanel.SetActive(false);
        }

        // These are reset on every mode change, whatever the mode.
        selfLeft0Cover.SetActive(false);
        enemyLeft0Cover.SetActive(false);
        player1ScorePanel.SetActive(true);
        player2ScorePanel.SetActive(true);

    }

    public void GiveUpButtonClicked()
    {
        GiveUp(true);
    }

    public void GiveUp(bool isSoundPlay)
    {
        // Giving up is ignored during replays and whenever the state is not OnPlayer1, so a tap at
        // the wrong moment does nothing.
        if (ModeManager.Instance().GetMode() == ModeManager.Mode.Replay) return;
        if (GameManager.Instance().gameState != GameManager.GameState.OnPlayer1) return;

        if (isSoundPlay) ZenneNixSoundManager.Instance().PlaySoundClick();
        // Passes whether player 1 plays black, which identifies the side giving up.
        GameManager.Instance().GiveUp(GameManager.Instance().Player1.IsBlack);
    }

    void Update () 
    {
        // ゲーム中以外
        if (ModeManager.Instance().GetMode() != ModeManager.Mode.Game)
        {
            giveupButton.gameObject.SetActive(false);
        }
        else
        {
            if(!TutorialManager.Instance().IsTutorialFinish())
            {
                giveupButton.gameObject.SetActive(false);
                return;
            }
            else
            {
                giveupButton.gameObject.SetActive(true);
                // The button is visible once the tutorial is finished, but can only be pressed
                // while the state is OnPlayer1.
                if (GameManager.Instance().gameState != GameManager.GameState.OnPlayer1)
                {
                    giveupButton.interactable = false;
                }
                else
                {
                    giveupButton.interactable = true;
                }
            }
        }
    }

    #endregion
}
