// The host's scene builder: the objects of issue 4 (the battle).
using UnityEngine;

public static partial class Scene
{
	static void BuildBattle(GameObject canvas)
	{
	}

	static void LinkBattle()
	{
	}
}
