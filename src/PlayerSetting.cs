/*
 * Holds references to both players and routes every call by an isPlayer1 flag, true meaning
 * player1. SetPlayerColor always gives the two players opposite colors, and each IsBlack setter
 * recolors that player's panels. SetPlayerInfo writes name, id and rating together to one side.
 */
using UnityEngine;

public class PlayerSetting : MonoBehaviour
{
	[SerializeField]
	Player	player1;
	[SerializeField]
	Player	player2;

	public Player GetPlayer(bool isPlayer1)
	{
		if(isPlayer1)
		{
			return player1;
		}
		else
		{
			return player2;
		}
	}

	public bool Player1IsBlack()
	{
		return player1.IsBlack;
	}
	
	public void SetPlayerColor(bool player1IsBlack)
	{
		player1.IsBlack = player1IsBlack;
		player2.IsBlack = !player1IsBlack;
	}

	public int LeftBlockNumber(bool isPlayer1)
	{
		if(isPlayer1)
		{
			return player1.leftBlockNumber;
		}
		else
		{
			return player2.leftBlockNumber;
		}
	}
	
	public void	SetPlayerInfo(string name, string id, int rating, bool isPlayer1)
	{
		Debug.Log("PlayerInfo : " + name + ", " + id + ", " + rating + ", " + isPlayer1);
		if(isPlayer1)
		{
			player1.PlayerName = name;
			player1.PlayerId = id;
			player1.Rating = rating;
		}
		else
		{
			player2.PlayerName = name;
			player2.PlayerId = id;
			player2.Rating = rating;
		}
	}
	
	public string	GetName(bool isPlayer1)
	{
		return (isPlayer1) ? player1.PlayerName : player2.PlayerName;
	}
}
