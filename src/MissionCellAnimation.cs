/*
 * Slides a mission row in from the right or out to the left with iTween, then runs the callback
 * given to the start call. Both directions share one callback field, so starting a new slide
 * replaces a pending callback, and both completion handlers call it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MissionCellAnimation : MonoBehaviour {

	[SerializeField]
	private Image bg;
	[SerializeField]
	private List<Text> allTexts;
	[SerializeField]
	private List<RawImage> allRawImages;
	[SerializeField]
	private List<Image> allImages;
    [SerializeField]
    private GameObject mainPanel;

    private System.Action onComplete;

	//入ってくる演出開始
	public void GoodMorningAnimation(System.Action complete){
		onComplete = complete;
		Show();
	}

	//去っていく動作開始
	public void GoodByeAnimation(System.Action complete){
		onComplete = complete;
		Hide();
	}

	void SetAlpha(float alpha){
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

	private void Show() {
		var time = 0.5f;

		// Moves mainPanel off-screen to the right, then tweens it back to the original x; this
		// transform stays where it is, so Hide slides out from it.
		var pos = mainPanel.transform.position;
		var targetPos = pos.x;
		// The offset is Screen.width times 1.2; a 1080-wide screen gives 1296.
		pos.x = pos.x + Screen.width * 1.2f;
		mainPanel.transform.position = pos;

		// OnCompleteShow is looked up by name on this object, so the method name must match the
		// string.
		iTween.MoveTo(mainPanel.gameObject, iTween.Hash(
			"x", targetPos,
			"time", time,
			"oncomplete", "OnCompleteShow",
			"oncompletetarget", this.gameObject,
			"easeType", "easeOutQuad",
            "space", "world"
		));


	}
		
	private void Hide() {
		var time = 0.5f;

		var pos = transform.position;
		// The target is 1.2 screen widths left of this component's own x, which is read from
		// transform rather than from mainPanel.
		var targetPos = pos.x - Screen.width * 1.2f;

		iTween.MoveTo(mainPanel.gameObject, iTween.Hash(
			"x", targetPos,
			"time", time,
			"oncomplete", "OnCompleteHide",
			"oncompletetarget", this.gameObject,
			"easeType", "easeInQuad",
            "space", "world"
		));
	}

	void OnCompleteShow(){
		// The callback is optional; with null, the animation simply ends.
		if(onComplete != null){
			onComplete();
		}
	}
	void OnCompleteHide(){
		if(onComplete != null){
			onComplete();
		}
	}
}
