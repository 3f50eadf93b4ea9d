// The host's scene builder: the objects of issue 7 (missions).
using UnityEngine;

public static partial class Scene
{
	static void BuildMissions(GameObject canvas)
	{
	}

	static void LinkMissions()
	{
	}
}
