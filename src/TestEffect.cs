/*
 * Spawns one BlockEffect under the object named Panel at the origin, with a random block type from
 * the first four values and a random opaque color.
 */
using UnityEngine;

public class TestEffect : MonoBehaviour {

	public void onTestBroken()
	{
        Transform parent = GameObject.Find("Panel").transform;
        Vector3 pos = new Vector3(0, 0, 0);

        BlockEffect effect = GameObject.Find("EffectManager").GetComponent<BlockEffect>();

		// Each channel is an integer from 0 to 255 divided by 255, giving 0.0 to 1.0 in steps of
		// 1/255.
		Color color = new Color((float)(Random.Range(0, 256)) / 255, (float)(Random.Range(0, 256)) / 255, (float)(Random.Range(0, 256)) / 255);

		effect.Create(
			parent, 
			pos, 
			(BlockEffect.BlockType)(Random.Range(0, 4)), 
			color, 
			1.25f, 
			150.0f, 
			0.1f);
	}
}
