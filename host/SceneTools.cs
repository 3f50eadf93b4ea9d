// The host's scene builder: scenes of the developers' tools (capture tools, effect test, demos),
// started with --scene NAME.
using UnityEngine;

public static partial class Scene
{
	static void RegisterTools()
	{
	}
}
