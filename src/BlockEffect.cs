/*
 * Spawns a tinted Image under a parent at a scale of size/100. A coroutine lowers its alpha every
 * interval seconds until lifeTime is reached, then destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ブロックが壊れたときなどの短い演出。parent の下に色付きの欠片を出し、薄れて消える。
/// </summary>
public class BlockEffect : MonoBehaviour {

	public enum BlockType {
		Square,
		Circle,
		Triangle,
		Star,
	}

	/// <summary>
	/// lifeTime 秒で消える。size は欠片の大きさ(px)、interval 秒ごとに薄くなる。
	/// </summary>
	public void Create(Transform parent, Vector3 pos, BlockType type, Color color, float lifeTime, float size, float interval) {
		GameObject effect = new GameObject("BlockEffect" + type);
		effect.transform.SetParent(parent, false);
		effect.transform.localPosition = pos;
		effect.transform.localScale = size / 100.0f * Vector3.one;
		Image image = effect.AddComponent<Image>();
		image.color = color;
		StartCoroutine(Fade(effect, image, color, lifeTime, interval));
	}

	IEnumerator Fade(GameObject effect, Image image, Color color, float lifeTime, float interval) {
		float time = 0;
		while (time < lifeTime) {
			yield return new WaitForSeconds(interval);
			time += interval;
			if (image == null) {
				yield break;
			}
			// Example: lifeTime 1 and interval 0.25 give alpha 0.75, 0.5, 0.25 and 0, then the
			// object is destroyed. Interval must be above zero for time to advance.
			color.a = System.Math.Max(0, 1.0f - time / lifeTime);
			image.color = color;
		}
		Destroy(effect);
	}
}
