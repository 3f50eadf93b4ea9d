// The host's scene builder: the objects of issue 9 (accounts, friends, invitations, shares).
using UnityEngine;

public static partial class Scene
{
	static void BuildFriends(GameObject canvas)
	{
	}

	static void LinkFriends()
	{
	}
}
