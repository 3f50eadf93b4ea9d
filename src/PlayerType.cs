/*
 * Groups the enums for a player's slot, connection kind and controller.
 */
using UnityEngine;

public class PlayerType : MonoBehaviour
{
	public enum Type
	{
		Player1,
		Player2
	}
	
	public enum NetworkType
	{
		Local,
		Online
	}

	public enum ThinkType
	{
		Human,
		CPU
	}
}
