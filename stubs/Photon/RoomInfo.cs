// Stands in for PUN classic's RoomInfo (a room as the lobby lists it) and RoomOptions (settings of a new room).
using System.Text.Json;
using System.Text.Json.Nodes;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class RoomInfo
{
	public string name { get; private set; }
	public Hashtable customProperties { get; private set; }

	/// <summary>Made from a room of the "photon" section: numbers that fit an int become int, strings string.</summary>
	internal RoomInfo(JsonObject room)
	{
		name = (string)room["name"];
		customProperties = new Hashtable();
		JsonObject props = room["customProperties"] as JsonObject;
		if (props == null)
		{
			return;
		}
		foreach (var pair in props)
		{
			customProperties[pair.Key] = Value(pair.Value);
		}
	}

	static object Value(JsonNode node)
	{
		if (node == null)
		{
			return null;
		}
		switch (node.GetValueKind())
		{
			case JsonValueKind.Number:
				int i;
				if (node.AsValue().TryGetValue(out i))
				{
					return i;
				}
				return (double)node;
			case JsonValueKind.String:
				return (string)node;
			case JsonValueKind.True:
			case JsonValueKind.False:
				return (bool)node;
		}
		return node.ToJsonString();
	}
}

public class RoomOptions
{
	/// <summary>0 = no limit.</summary>
	public byte MaxPlayers;
}
