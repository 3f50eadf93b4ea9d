// The host's scene builder: scenes of the developers' tools (capture tools, effect test, demos),
// started with --scene NAME.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
	static void RegisterTools()
	{
		Engine.RegisterScene("BlockCheck", BuildBlockCheck);
		Engine.RegisterScene("BlockImage", BuildBlockImage);
		Engine.RegisterScene("EffectTest", BuildEffectTest);
		RegisterDeckTools();
		RegisterWatchingTools();
	}

	/// <summary>BlockCheckPanel: a sample block, an inactive shape holder, and the three grid markers.</summary>
	static void BuildBlockCheck()
	{
		var panel = Make("BlockCheckPanel", Make("Canvas", null, typeof(Canvas)), typeof(BlockCheckPanel));
		var tool = panel.GetComponent<BlockCheckPanel>();
		Set(tool, "block", Make("Block", panel, typeof(Block)).GetComponent<Block>());
		var prefab = Make("Prefab", panel);
		prefab.SetActive(false);
		Set(tool, "prefab", prefab);
		Set(tool, "origin", Marker(panel, "Origin", 100, 100));
		Set(tool, "right", Marker(panel, "Right", 120, 100));
		Set(tool, "bottom", Marker(panel, "Bottom", 100, 80));
	}

	static Image Marker(GameObject parent, string name, float x, float y)
	{
		var marker = Make(name, parent, typeof(Image));
		marker.transform.position = new Vector3(x, y, 0);
		marker.SetActive(false);
		return marker.GetComponent<Image>();
	}

	/// <summary>BlockImagePanel: only the sample block.</summary>
	static void BuildBlockImage()
	{
		var panel = Make("BlockImagePanel", Make("Canvas", null, typeof(Canvas)), typeof(BlockImagePanel));
		Set(panel.GetComponent<BlockImagePanel>(), "block", Make("Block", panel, typeof(Block)).GetComponent<Block>());
	}

	/// <summary>The effect test: a "Panel" for the effects, the "EffectManager", and the test button.</summary>
	static void BuildEffectTest()
	{
		var canvas = Make("Canvas", null, typeof(Canvas));
		Make("Panel", canvas, typeof(Image));
		Make("EffectManager", null, typeof(BlockEffect));
		Make("TestButton", canvas, typeof(Button), typeof(TestEffect));
	}
}
