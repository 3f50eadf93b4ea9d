// The host's scene builder: the objects of issue 6 (coins, shop, videos, treasure, debug panel).
using UnityEngine;

public static partial class Scene
{
	static void BuildCoins(GameObject canvas)
	{
	}

	static void LinkCoins()
	{
	}
}
