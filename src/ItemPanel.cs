/*
 * Runs the pre-battle item selection popup. Show builds a fresh ItemSet, syncs the three item
 * buttons, and grows the panel out of an origin object while fading it in; Hide reverses this and
 * then deactivates the panel. Each item toggle keeps the chosen items affordable against the coin
 * balance and passes their total to CoinManager, and cancelling withdraws it. The battle button
 * copies the CPU level, friend flag, friend IDs and item set into the shared managers, then
 * switches to connect mode. isFriendBattle selects the friend origin, friend start scale, guide
 * type and battle checks, so it needs to be set before Show and SetUserFriendInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using I2.Loc;

public class ItemPanel : MonoBehaviour {
    [SerializeField]
    private ItemButton visibilityEnemyBlockButton;
    [SerializeField]
    private ItemButton increaseSkillNumberButton;
    [SerializeField]
    private ItemButton visibilityNextBlockButton;
    [SerializeField]
    private CannotPlayFriendBattlePanel cannotPlayFriendBattlePanel;
    [SerializeField]
    private FriendProfilePanel friendProfilePanel;
    [SerializeField]
    private GuidePanel guidePanel;

    public ItemSet itemSet;

    private UserFriend friendInfo;
    /// <summary>
    /// Level passed to Show and handed to GameManager when the battle starts.
    /// </summary>
    CPULevel.Type cpuLevel;

    public bool isFriendBattle = false;

    private float showTime = 0.4f; 
    /// <summary>
    /// Start scale for the grow tween. SetAlpha also uses its x to work out how far along the tween
    /// the panel is.
    /// </summary>
    private Vector3 initialScale = new Vector3(0.2f, 0.1f); 
    private Vector3 initialFriendScale = new Vector3(0.1f, 0.1f); 
    private float finalScale = 1f; 

    [SerializeField]
    private GameObject mainPanel;

    [SerializeField]
    private GameObject origin;
    [SerializeField]
    private GameObject friendOrigin;
    [SerializeField]
    private GameObject target;


    [SerializeField]
    private Image bg;
    [SerializeField]
    private List<Text> allTexts;
    [SerializeField]
    private List<RawImage> allRawImages;
    [SerializeField]
    private List<Image> allImages;

    [SerializeField]
    private FinishNoLimitTimeBattlePanel finishNoLimitTimeBattlePanel;

    [SerializeField]
    private Button battleButton;

    /// <summary>
    /// Set by the first cancel and cleared by Show. A second cancel tap during the hide tween is
    /// therefore ignored and does not cancel the coin template twice.
    /// </summary>
    bool isOnClosed = false;

    private void Update(){
        // Polled every frame, so the button is disabled whenever the connection manager reports
        // that no battle is possible.
        battleButton.interactable = PhotonConnectManager.Instance().CanBattle();
    }

    public void Hide() {
        var time = 0.2f;

        // Scales back to the current mode's start scale. SetAlpha maps that shrinking scale back
        // onto the path toward the origin.
        iTween.ScaleTo(mainPanel.gameObject, iTween.Hash(
            "x", InitialScale().x,
            "y", InitialScale().y,
            "time", time
        ));

        // iTween calls SetAlpha and OnCompleteHide by name on this object, so renaming either
        // stops them from running.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", time,
            "onupdate", "SetAlpha",
            "oncomplete", "OnCompleteHide",
            "oncompletetarget", gameObject
        ));
    }

    void SetAlpha(float alpha){
        var scale = mainPanel.transform.localScale.x;
        // t is how far the scale has grown from the start scale toward finalScale. For example, a
        // start x of 0.2 and a scale of 0.6 give (0.6-0.2)/(1-0.2) = 0.5, which places the panel
        // halfway from origin to target. Position therefore follows the scale tween, not the alpha
        // argument.
        var t = (scale - InitialScale().x) / (finalScale - InitialScale().x);
        mainPanel.transform.position = Vector3.Lerp(Origin().transform.position, target.transform.position, t);

        var color = bg.color;
        // The backdrop reaches only 100/255 opacity at full alpha (alpha 0.5 gives about 0.196),
        // while texts and images become fully opaque.
        color.a = alpha * 100f / 255f;
        bg.color = color;

        foreach(var text in allTexts){
            var c = text.color;
            c.a = alpha;
            text.color = c;
        }

        foreach(var raw in allRawImages){
            var c = raw.color;
            c.a = alpha;
            raw.color = c;
        }

        foreach (var image in allImages) {
            var c = image.color;
            c.a = alpha;
            image.color = c;
        }
    }

    void OnCompleteHide(){
        gameObject.SetActive(false);
    }

    public void SetUserFriendInfo(UserFriend _friendInfo, GameObject _friendOrigin){
        this.friendInfo = _friendInfo;
        // The profile panel is filled only if isFriendBattle is already true, so that flag must be
        // set first.
        if (isFriendBattle) {
            this.friendProfilePanel.SetFriendInfo (_friendInfo);
        }

        this.friendOrigin = _friendOrigin;
    }


    Vector3 InitialScale(){
        if(isFriendBattle){
            return initialFriendScale;
        }
        return initialScale;
    }
    GameObject Origin(){
        if(isFriendBattle){
            return friendOrigin;
        }
        return origin;
    }

    public void Show(CPULevel.Type _cpuLevel) {
        isOnClosed = false;
        this.cpuLevel = _cpuLevel;
        // A new ItemSet is made on every opening, so items chosen earlier are not carried over.
        // The buttons are then synced from it.
        itemSet = new ItemSet();

        visibilityEnemyBlockButton.SetEnable(itemSet.IsItemEnable(ItemType.Type.VisibilityEnemyBlock));
        increaseSkillNumberButton.SetEnable(itemSet.IsItemEnable(ItemType.Type.IncreaseSkillNumber));
        visibilityNextBlockButton.SetEnable(itemSet.IsItemEnable(ItemType.Type.VisibilityNextBlock));

        gameObject.SetActive(true);

        // Makes everything transparent straight away, before the first tween update. The position
        // it computes is overwritten by the line below.
        SetAlpha(0f);

        mainPanel.transform.position = Origin().transform.position;
        mainPanel.transform.localScale = InitialScale();
        iTween.ScaleTo(mainPanel.gameObject, iTween.Hash(
            "x", finalScale,
            "y", finalScale,
            "time", showTime,
            "easeType", "easeOutExpo"
        ));


        // This fade has no completion callback. While it runs, SetAlpha moves the panel along with
        // the scale tween.
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", showTime,
            "onupdate", "SetAlpha"
        ));

    }

    public void VisibilityEnemyBlockButtonClicked() {
        ZenneNixSoundManager.Instance().PlaySoundClick();
        var enable = itemSet.IsItemEnable (ItemType.Type.VisibilityEnemyBlock);
        itemSet.ItemEnable (ItemType.Type.VisibilityEnemyBlock, !enable);

        // The toggle happens first, then the new total is tested: after the template is cancelled,
        // the balance is compared with the price of every selected item. If coins fall short, the
        // item just toggled is forced off. For example, 100 coins with the total rising to 150
        // leaves it off. The template is then reapplied with whatever total remains.
        CoinManager.Instance().CancelUseCoinTemplate();
        if (CoinManager.Instance ().GetCoin () >= itemSet.TotalCoin()) {
        } else {
            itemSet.ItemEnable (ItemType.Type.VisibilityEnemyBlock, false);
        }
        CoinManager.Instance().UseCoinTemplate(itemSet.TotalCoin());

        visibilityEnemyBlockButton.SetEnable(itemSet.IsItemEnable(ItemType.Type.VisibilityEnemyBlock));
    }

    public void IncreaseSkillNumberButtonClicked() {
        ZenneNixSoundManager.Instance().PlaySoundClick();

        var enable = itemSet.IsItemEnable (ItemType.Type.IncreaseSkillNumber);
        itemSet.ItemEnable (ItemType.Type.IncreaseSkillNumber, !enable);
        // Same toggle, affordability check and template update as the enemy-block handler.
        CoinManager.Instance().CancelUseCoinTemplate();
        if (CoinManager.Instance ().GetCoin () >= itemSet.TotalCoin()) {
        } else {
            itemSet.ItemEnable (ItemType.Type.IncreaseSkillNumber, false);
        }
        CoinManager.Instance().UseCoinTemplate(itemSet.TotalCoin());

        increaseSkillNumberButton.SetEnable (itemSet.IsItemEnable (ItemType.Type.IncreaseSkillNumber));
    }

    public void VisibilityNextBlockButtonClicked() {
        ZenneNixSoundManager.Instance().PlaySoundClick();

        var enable = itemSet.IsItemEnable (ItemType.Type.VisibilityNextBlock);
        itemSet.ItemEnable (ItemType.Type.VisibilityNextBlock, !enable);
        // Same toggle, affordability check and template update as the enemy-block handler.
        CoinManager.Instance().CancelUseCoinTemplate();
        if (CoinManager.Instance ().GetCoin () >= itemSet.TotalCoin()) {
        } else {
            itemSet.ItemEnable (ItemType.Type.VisibilityNextBlock, false);
        }
        CoinManager.Instance().UseCoinTemplate(itemSet.TotalCoin());

        visibilityNextBlockButton.SetEnable(itemSet.IsItemEnable(ItemType.Type.VisibilityNextBlock));
    }

    public void BattleButtonClicked() {

        // Friend battles are refused while IsNoLimitTimeBattle(false) is true. The end-notice
        // branch applies only to non-friend battles and records the notice before returning.
        if(isFriendBattle == true && NoLimitTimeBattleManager.Instance().IsNoLimitTimeBattle(false) == true){
            //フレンド対戦不可
            ZenneNixSoundManager.Instance().PlaySoundClick();
            this.cannotPlayFriendBattlePanel.Show();
            return;
        }else if (NoLimitTimeBattleManager.Instance().ShouldNotifyToUserAboutEndNoLimitTimeBattle() == true && isFriendBattle == false) {
            //制限時間なし対戦終了通知
            ZenneNixSoundManager.Instance().PlaySoundClick();
            this.finishNoLimitTimeBattlePanel.Show();
            NoLimitTimeBattleManager.Instance().NotifyToUserAboutEndNoLimitTimeBattle();
            return;
        }

        ZenneNixSoundManager.Instance().StopMusic();
        ZenneNixSoundManager.Instance().PlayID8BattleButton();
        // These shared managers carry the choices past this panel, which is deactivated at the end
        // without the hide tween.
        GameManager.Instance().cpuLevel = cpuLevel;
        GameManager.Instance().isFriendBattle = isFriendBattle;

        if (isFriendBattle == true) {
            // friendInfo must have been set by SetUserFriendInfo before a friend battle starts,
            // because it supplies the opponent's firebase id.
            GameManager.Instance ().friendBattleIds = new GameManager.FriendBattleIDs (FirebaseLogin.CurrentUserId (), friendInfo.firebaseId);
        }
        ItemManager.Instance().SetItemSet(itemSet);
        BattleTimeManager.Instance().Initialize();

        ModeManager.Instance().SetMode(ModeManager.Mode.Connect);
        gameObject.SetActive(false);
    }

    public void CancelButtonClicked() {
        if( isOnClosed == true){
            return;
        }
        isOnClosed = true;

        ZenneNixSoundManager.Instance().PlaySoundClick();
        // Withdraws the coin amount recorded by the item toggles.
        CoinManager.Instance().CancelUseCoinTemplate();
        Hide();
    }

    public void GuideButtonClicked(){
        ZenneNixSoundManager.Instance().PlaySoundClick();
        if(isFriendBattle){
            guidePanel.SetGuideType(GuidePanel.GuideType.Friend);
        }else{
            guidePanel.SetGuideType(GuidePanel.GuideType.Item);
        }
        guidePanel.gameObject.SetActive(true);
        guidePanel.Show();
    }

}
