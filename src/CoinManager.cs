/*
 * Tracks the player's coins as two saved balances, free coins and charged coins, plus a displayed
 * total that can lag behind them. Adding coins saves at once and starts a one-second iTween
 * count-up that rewrites the displayed total through SetIncrease. Spending takes charged coins
 * first and then free ones. UseCoinTemplate only lowers the displayed total and records a
 * reservation, which ConsumeUseCoinTemplate later spends for real and CancelUseCoinTemplate drops
 * by reloading. Every real change is saved and then announced to the registered callbacks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;


public class CoinManager : MonoBehaviour {

    //シングルトン。
    private static CoinManager manager;
    /// <summary>
    /// Looks up the component under the object tagged "Manager" on first use and caches it for
    /// later calls.
    /// </summary>
    public static CoinManager Instance() {

        if (manager == null) {
            manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<CoinManager>();
        }

        return manager;
    }

    //もってるコイン枚数。
    ObscuredInt currentTotalCoinNumber = 0;
    ObscuredInt currentFreeCoinNumber = 0;
    ObscuredInt currentChargeCoinNumber = 0;

    //無料コイン初期枚数。
    const int InitCoinNumber = 0;

#region コインが変更された時のコールバック。

    /// <summary>
    /// Callbacks are never removed, and one registered twice runs twice on each Notify.
    /// </summary>
    List<Action> changeCoinActions = new List<Action>();

    /// <summary>
    /// 登録してもいい。
    /// </summary>
    /// <param name="action"></param>
    public void AddChangeCoinActions(Action action) {
        changeCoinActions.Add(action);
    }
    
    /// <summary>
    /// 通知する。
    /// </summary>
    void Notify() {
        Debug.Log("Notify Coinmanager;");
        foreach (var action in this.changeCoinActions) {
            action();
        }
    }

#endregion

    // Save/Load用のキー。
    const string key = "CurrentCoinNumberKey";
    const string chargeCoinKey = "CurrentChargeCoinNumberKey";

    void Awake() {
        Load();
    }

    public int GetCoin() {

        // Returns the displayed total, which is below GetRealCoin during a count-up or while a
        // reservation is held.
        return currentTotalCoinNumber;
    }

    public int GetRealCoin() {
        return currentFreeCoinNumber + currentChargeCoinNumber;
    }

    public void AddChargeCoin(int number) {
        currentChargeCoinNumber += number;
        // Only the charged balance is passed to FirebaseIO, here and in UseCoin.
        FirebaseIO.ChangeCoin(currentChargeCoinNumber);

        Save();

        // A second gain made during a running count-up replaces this amount, so SetIncrease then
        // works from the newer gain only.
        this.animationIncreaseCoin = number;
        iTween.ValueTo(
                gameObject,
                iTween.Hash(
                    "from", 0f, 
                    "to", 1f,
                    "time", CoinAminationTime,
                    "onupdate", "SetIncrease"
                    )
        );
        
        Notify();
    }

    int animationIncreaseCoin;
    private const float CoinAminationTime = 1f;

    /// <summary>
    /// iTween calls this with progress from 0 to 1; the count-up ends on the balance less any
    /// reservation, whatever was gained or spent meanwhile. For example, a balance of 70 after
    /// a gain of 20 shows 60 at progress 0.5, and 70 at 1.
    /// </summary>
    void SetIncrease(float progress) {
        currentTotalCoinNumber = GetRealCoin() - useCoinTemplateNumber - (int)(animationIncreaseCoin * (1f - progress));
    }

    [SerializeField]
    HeaderPanel headerPanel;

    /// <summary>
    /// 得コイン。
    /// </summary>
    /// <param name="number">コインの枚数。</param>
    public void AddCoin(int number) {
        currentFreeCoinNumber += number;
        Save();

        this.animationIncreaseCoin = number;
        iTween.ValueTo(
                gameObject,
                iTween.Hash(
                    "from", 0f, 
                    "to", 1f,
                    "time", CoinAminationTime,
                    "onupdate", "SetIncrease"
                    )
        );

        // Unlike AddChargeCoin, a free-coin gain also starts the header panel's animation for the
        // same duration.
        headerPanel.CoinAnimation(CoinAminationTime);

        Notify();
    }

    /// <summary>
    /// 使用するコイン。
    /// > 単位は「枚」。
    /// </summary>
    public void UseCoin(int number) {

        // With too few coins the call does nothing: no balance change, no Save and no Notify.
        if (currentFreeCoinNumber + currentChargeCoinNumber < number) {

        } else {
            
            // Charged coins go first. For example, with 5 charged and 20 free, spending 8 gives
            // remainNumber 3, so charged becomes 0 and free becomes 17.
            if (currentChargeCoinNumber >= number) {
                currentChargeCoinNumber -= number;
                FirebaseIO.ChangeCoin(currentChargeCoinNumber);
            } else if (currentChargeCoinNumber > 0) {
                var remainNumber = number - currentChargeCoinNumber;
                currentChargeCoinNumber = 0;
                FirebaseIO.ChangeCoin(currentChargeCoinNumber);
                currentFreeCoinNumber -= remainNumber;
            } else {
                currentFreeCoinNumber -= number;
            }

            //ここでマイナスになることはないはず。
            currentTotalCoinNumber = currentFreeCoinNumber + currentChargeCoinNumber;

            Save();
            Notify();
        }

    }

    /// <summary>
    /// 枠使用用。
    /// </summary>
    public void UseCoinTemplate(int number) {

        // The check uses the displayed total, so an earlier reservation or a running count-up
        // lowers what can be reserved; on failure the previous reservation value is kept.
        if (currentTotalCoinNumber < number) {

        } else {
            currentTotalCoinNumber -= number;
            //Notify() は呼ばないで。

            useCoinTemplateNumber = number;
        }

    }
    int useCoinTemplateNumber;
    /// <summary>
    /// UseCoin must run before the reset because it reads the reservation; it then recomputes the
    /// displayed total from the real balances.
    /// </summary>
    public void ConsumeUseCoinTemplate() {
        UseCoin(useCoinTemplateNumber);
        useCoinTemplateNumber = 0;
    }
    public void CancelUseCoinTemplate() {
        // Reloading the saved balances rebuilds the displayed total, which undoes the deduction
        // made by UseCoinTemplate.
        Load();
        useCoinTemplateNumber = 0;
    }

    /// <summary>
    /// Only the two balances are stored; Load always rebuilds the total from them.
    /// </summary>
    void Save() {

        //暗号化して保管します。
        ObscuredPrefs.SetInt(key, currentFreeCoinNumber);
        ObscuredPrefs.SetInt(chargeCoinKey, currentChargeCoinNumber);
    }

    void Load() {
        //コイン。
        if (ObscuredPrefs.HasKey(key)) {
            // A missing key starts that balance at zero.
            currentFreeCoinNumber = ObscuredPrefs.GetInt(key);
        } else {
            currentFreeCoinNumber = InitCoinNumber;
        }

        if (ObscuredPrefs.HasKey(chargeCoinKey)) {
            currentChargeCoinNumber = ObscuredPrefs.GetInt(chargeCoinKey);
        } else {
            currentChargeCoinNumber = 0;
        }

        this.currentTotalCoinNumber = currentFreeCoinNumber + currentChargeCoinNumber;
    }


}
