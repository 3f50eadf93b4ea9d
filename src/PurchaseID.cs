/*
 * Maps a coin pack index from 0 to 4 to product IDs. CoinId gives the generic IDs that
 * PurchaseManager uses as catalog keys, and the other two methods give store-specific IDs. Any
 * other index yields string.Empty.
 */
using UnityEngine;

public class PurchaseID : MonoBehaviour
{
	// Consumableコイン系
	// 250コイン
	// 800コインおまけつき 600+200
	// 3100コインおまけつき 2500+600
	// 8000 コインおまけついき
	// 17500
	
	public static string CoinId(int index)
	{
		switch(index)
		{
			case 0: return "Coin1";
			case 1: return "Coin2";
			case 2: return "Coin3";
			case 3: return "Coin4";
			case 4: return "Coin5";
			default: return string.Empty;
		}
	}
	
	public static string CoinIOSId(int index)
	{
		switch(index)
		{
			// These five values are the same as those in CoinAndroidId, so either lookup gives the
			// same store ID for an index.
			case 0: return "com.zennenix.monotone.coin1";
			case 1: return "com.zennenix.monotone.coin2";
			case 2: return "com.zennenix.monotone.coin3";
			case 3: return "com.zennenix.monotone.coin4";
			case 4: return "com.zennenix.monotone.coin5";
			
			default: return string.Empty;
		}
	}
	
	public static string CoinAndroidId(int index)
	{
		switch(index)
		{
			case 0: return "com.zennenix.monotone.coin1";
			case 1: return "com.zennenix.monotone.coin2";
			case 2: return "com.zennenix.monotone.coin3";
			case 3: return "com.zennenix.monotone.coin4";
			case 4: return "com.zennenix.monotone.coin5";
			
			default: return string.Empty;
		}
	}
	

}
