/*
 * Keeps the top bar's coin and rating labels in step with CoinManager and RatingManager every
 * frame. When the number of digits in the coin count changes, it moves the plus button to follow
 * the right edge of the coin text. Update keeps the digit count in coinDigit and uses digitChanged
 * so that the move happens on a later frame. CoinAnimation pulses the coin text and the coin icon
 * together by starting one coroutine for each, using the scales read in Start as the rest size.
 * The plus button opens the coin purchase popup unless an item drag is in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HeaderPanel : MonoBehaviour {

    [SerializeField]
    private Text coinText;
    [SerializeField]
    private RawImage coinImage;
    [SerializeField]
    private Text ratingText;
    [SerializeField]
    private Transform coinAndText;
    [SerializeField]
    private Transform plusButton;
    [SerializeField]
    private Transform start;
    [SerializeField]
    private Transform end;
    [SerializeField]
    private Transform rightTextPosition;
    [SerializeField]
    private RectTransform coinTextRectTransform;
    [SerializeField]
    private CoinPurchasePopup coinPurchasePopup;

    /// <summary>
    /// Digit count of the coin total seen on the previous frame. It starts at 0, which Digit never
    /// returns for a non-negative count, so the first Update always flags a change.
    /// </summary>
    private int coinDigit = 0;
    private bool digitChanged = false;
    /// <summary>
    /// Rest scales for the pulse, read in Start, so CoinAnimation depends on Start having run. Only
    /// the x component is kept, and it is later applied to every axis.
    /// </summary>
    private float coinTextOriginScale;
    private float coinImageOriginScale;

    /// <summary>
    /// Returns false while DragAndDropItem holds a dragged item, which blocks header taps during a
    /// drag.
    /// </summary>
    private bool IsClickable() {
        if (DragAndDropItem.draggedItem != null) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Decimal digit count: 0 gives 1 through the special case, 999 gives floor(2.9996)+1 = 3, and
    /// 1000 gives 3+1 = 4. The zero branch is needed because Log10(0) is negative infinity.
    /// </summary>
    private int Digit(int num){
        return num == 0 ? 1 : (int)Mathf.Log10(num) + 1;
    }

    private void Start(){
        coinTextOriginScale = coinText.transform.localScale.x;
        coinImageOriginScale = coinImage.transform.localScale.x;
    }

    private void Update(){
        coinText.text = CoinManager.Instance().GetCoin().ToString("N0");
        ratingText.text = RatingManager.Instance().GetRating().ToString("N0");
        var digit = Digit(CoinManager.Instance().GetCoin());
        // A new digit count only raises the flag here. The move waits for a later frame with the
        // same count, so the coin text set above has had a frame to resize before its corners are
        // read.
        if(coinDigit != digit){
            digitChanged = true;
            coinDigit = digit;
        }else{
            if (digitChanged){
                digitChanged = false;
                var rect = new Vector3[4];
                // GetWorldCorners fills the array as bottom-left, top-left, top-right,
                // bottom-right, so rect[2].x is the text's right edge in world space.
                coinTextRectTransform.GetWorldCorners (rect);
                var fromMinToMax = end.position.x - start.position.x;
                // Places the button at the text's right edge plus the start-to-end distance,
                // keeping its current y and z.
                plusButton.transform.position = new Vector3(fromMinToMax + rect[2].x, plusButton.transform.position.y, plusButton.transform.position.z);
            }
        }
    }

    public void CoinPlusButtonClicked () {
        if (IsClickable () == false) {
            return;
        }
        ZenneNixSoundManager.Instance().PlaySoundClick();
        coinPurchasePopup.Show (false);
    }

    public void CoinAnimation(float coinAminationTime){
        // Both coroutines get the same duration, so the text and the icon pulse in step.
        StartCoroutine(AnimationImpl(coinAminationTime, coinText.gameObject, coinTextOriginScale));
        StartCoroutine(AnimationImpl(coinAminationTime, coinImage.gameObject, coinImageOriginScale));
    }

    private IEnumerator AnimationImpl(float coinAnimationTime, GameObject target, float origin){
        // Eight tween steps share the total time: four grow to 120% and four shrink back. For
        // example, 1.6 seconds gives 0.2 seconds per step.
        var eachTime = coinAnimationTime / 8f;
        var upper = origin * 1.2f;

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", upper,
            "y", upper,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        // Each wait matches the tween time, so the next ScaleTo starts as the previous one ends.
        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", origin,
            "y", origin,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));


        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", upper,
            "y", upper,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", origin,
            "y", origin,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", upper,
            "y", upper,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", origin,
            "y", origin,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", upper,
            "y", upper,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        yield return new WaitForSeconds(eachTime);

        iTween.ScaleTo(target.gameObject, iTween.Hash(
            "x", origin,
            "y", origin,
            "time", eachTime,
            "easeType", "easeOutQuad"
        ));

        yield return new WaitForSeconds(eachTime);

        // Sets the exact rest scale on all three axes after the last step, including z, which the
        // x/y tweens never touch.
        target.transform.localScale = origin * Vector3.one;
    }
}
