/*
 * Draws a progress bar and a current/target label. The plain overloads clamp current at the
 * target, and the rate version fills only over the last 100 points below the target.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MissionProgressPanel : MonoBehaviour {

    [SerializeField]
    private Image progressImage;
    [SerializeField]
    private Text progressText;

    public void SetProgress(float current, float target){

        //現在値がtargetを超えないようにする。
        if(target < current){
            current = target;
        }

        progressText.text =  current.ToString("N0") + "/" + target.ToString("N0");
        progressImage.fillAmount = current / target;
    }

    public void SetProgress(int current, int target){
        if(target < current){
            current = target;
        }

        progressText.text =  current.ToString("N0") + "/" + target.ToString("N0");
        progressImage.fillAmount = (float)current / (float) target;
    }

    public void SetRateProgress(int current, int target){
        // For a target of 1500, a rating of 1400 or lower gives 0, 1450 gives (1450-1400)/100 =
        // 0.5, and 1500 or more gives 1. The label still shows the unclamped rating.
        float fillAmount = 0f;
        if(target < current){
            fillAmount = 1f;
        }else if(target - 100 < current){
            fillAmount = (current - (target - 100)) / 100f;
        }

        progressText.text =  current.ToString("N0") + "/" + target.ToString("N0");
        progressImage.fillAmount = fillAmount;
    }
}
