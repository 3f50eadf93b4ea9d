// The host's scene builder: the objects of issue 8 (deck and collection).
using UnityEngine;

public static partial class Scene
{
	static void BuildDeck(GameObject canvas)
	{
	}

	static void LinkDeck()
	{
	}
}
