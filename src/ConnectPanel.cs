/*
 * Matchmaking screen shown before a battle. StartConnect shows either the random or the friend
 * waiting view, puts up the player's own picture and rating, and resets both profile panels. When
 * a match is made, OnConnectedMaster hides the waiting views, fades in the VS image after a delay
 * and announces the player's color. It also fills in the opponent's name and rating, places the
 * pictures by who plays black, starts battle music, consumes the coin cost and logs the battle
 * start. OnBackButtonClicked instead cancels the game, returns to the mode that started it and
 * cancels the coin cost.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ConnectPanel : MonoBehaviour
{
	[SerializeField] private GameObject onConnectingPanel = null; // Random
	[SerializeField] private GameObject onFriendConnectingPanel = null; // Friend
	[SerializeField] private Text onConnectText = null;
	[SerializeField] private Text onConnect2Text = null;
	[SerializeField] private Text messageText = null;
	[SerializeField] private Text enemyText = null;
	[SerializeField] private Button backButton = null;

	[SerializeField] private Text connectedText = null; // Unused

	[SerializeField] private Image selfImage = null;
	[SerializeField] private Image enemyImage = null;
	[SerializeField] private Text selfRating = null;
	[SerializeField] private Text enemyRating = null;
	[SerializeField] private Image vsImage = null;

	[SerializeField] private ConnectProfilePanel player1Panel = null;
	[SerializeField] private ConnectProfilePanel player2Panel = null;

	[SerializeField] private Text friendMessage = null;

	private bool isFriendBattle = false;

	public void StartConnect(bool _isFriendBattle)
	{
		isFriendBattle = _isFriendBattle;

		onConnectingPanel.SetActive(!isFriendBattle);
		onFriendConnectingPanel.SetActive(isFriendBattle);

		// Only a friend battle can be left while waiting; the button is hidden again once
		// connected.
		backButton.gameObject.SetActive(isFriendBattle);
		friendMessage.gameObject.SetActive(isFriendBattle);

		onConnect2Text.gameObject.SetActive(false);
		messageText.gameObject.SetActive(false);

		Texture2D tex = UserInfoManager.Instance().profileBigImageTexture;
		// The rect covers the whole texture, and the zero pivot puts the sprite's origin at its
		// bottom-left corner.
		selfImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
		selfRating.text = RatingManager.Instance().GetRating().ToString("N0");

		vsImage.gameObject.SetActive(false);

		player1Panel.Ready();
		player2Panel.Ready();
	}

	private void SetVSImage(float alpha)
	{
		Color color = vsImage.color;
		color.a = alpha;
		vsImage.color = color;
	}

	private IEnumerator ShowVSImage()
	{
		yield return new WaitForSeconds(1.0f);

		float time = 0.5f;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", time, "onupdate", "SetVSImage"));
	}

	public void OnConnectedMaster(bool isBlack, bool isCPU)
	{
		onConnectingPanel.SetActive(false);
		onFriendConnectingPanel.SetActive(false);
		friendMessage.gameObject.SetActive(false);

		// The VS image starts fully transparent; the coroutine waits one second, then tweens its
		// alpha to 1 over half a second through SetVSImage.
		SetVSImage(0.0f);
		vsImage.gameObject.SetActive(true);

		StartCoroutine(ShowVSImage());

		if (isBlack)
		{
			messageText.text = ScriptLocalization.CONNECT_BLACK;
		}
		else
		{
			messageText.text = ScriptLocalization.CONNECT_WHITE;
		}
		messageText.gameObject.SetActive(true);

		enemyText.text = GameManager.Instance().playerSetting.GetName(false);
		enemyRating.text = GameManager.Instance().playerSetting.GetPlayer(false).Rating.ToString("N0");
		// The panel for the side playing black gets isGreen true: when isBlack is true, player 1
		// turns green and player 2 pink, otherwise the reverse.
		player1Panel.ShowFadeInAnimation(isBlack);
		player2Panel.ShowFadeInAnimation(!isBlack);

		// Image
		selfImage.gameObject.SetActive(true);

		Texture2D selfTex = BattleProfileManager.Instance().GetProfileImage(true);
		Texture2D enemyTex = BattleProfileManager.Instance().GetProfileImage(false);
		// selfImage always holds the picture of the side playing black, so when player 1 plays
		// white the two textures trade places.
		if (GameManager.Instance().playerSetting.Player1IsBlack())
		{
			selfImage.sprite = Sprite.Create(selfTex, new Rect(0, 0, selfTex.width, selfTex.height), Vector2.zero);
			enemyImage.sprite = Sprite.Create(enemyTex, new Rect(0, 0, enemyTex.width, enemyTex.height), Vector2.zero);
		}
		else
		{
			selfImage.sprite = Sprite.Create(enemyTex, new Rect(0, 0, enemyTex.width, enemyTex.height), Vector2.zero);
			enemyImage.sprite = Sprite.Create(selfTex, new Rect(0, 0, selfTex.width, selfTex.height), Vector2.zero);
		}

		backButton.gameObject.SetActive(false);

		ZenneNixSoundManager.Instance().PlayBattleMusic();
		// The coin cost is consumed only on connecting; backing out before that calls
		// CancelUseCoinTemplate instead.
		CoinManager.Instance().ConsumeUseCoinTemplate();

		ItemSet itemSet = ItemManager.Instance().GetItemSet();
		FirebaseAnalyticsLogger.StartBattle(isCPU, isFriendBattle, itemSet.IsItemEnable(ItemType.Type.VisibilityEnemyBlock), itemSet.IsItemEnable(ItemType.Type.VisibilityNextBlock), itemSet.IsItemEnable(ItemType.Type.IncreaseSkillNumber));

	}

	public void OnBackButtonClicked()
	{
		ZenneNixSoundManager.Instance().PlayNormalMusic();
		ZenneNixSoundManager.Instance().PlaySoundClick();

		PhotonBattleManager.Instance().CancelGame();

		if (isFriendBattle)
		{
			ModeManager.Instance().SetMode(ModeManager.Mode.Friend);
		}
		else
		{
			ModeManager.Instance().SetMode(ModeManager.Mode.TopBattle);
		}

		CoinManager.Instance().CancelUseCoinTemplate();
	}
}
