// The host's scene builder: the objects of issue 10 (watching, no-time-limit, Photon).
using UnityEngine;

public static partial class Scene
{
	static void BuildWatching(GameObject canvas)
	{
	}

	static void LinkWatching()
	{
	}
}
