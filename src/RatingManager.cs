/*
 * Keeps the player's rating in memory and in ObscuredPrefs under one key. Every read and write
 * first calls Load, which reads the stored value once, or 1000 if there is none; SetRating clamps
 * at 0 and saves at once.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Player 1's rating, saved in ObscuredPrefs; it starts at 1000 and never goes below 0.
/// </summary>
public class RatingManager : MonoBehaviour
{
	private static RatingManager manager;

	public static RatingManager Instance() {
		if (manager == null) {
			manager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<RatingManager>();
		}
		return manager;
	}

	const string ratingKey = "RatingManager.RatingKey";
	const int InitRating = 1000;

	ObscuredInt rating = InitRating;
	// 他のマネージャーの Awake から呼ばれることもあるので、最初に使われた時に読む
	bool isLoaded = false;

	public int GetRating()
	{
		Load();
		return rating;
	}

	public void SetRating(int _rating)
	{
		Load();
		rating = System.Math.Max(0, _rating);
		Save();
	}

	// 上昇レーティング（負なら下降）
	public void UpRating(int upRating)
	{
		// Example: a rating of 10 and upRating -25 give SetRating -15, and 0 is stored.
		SetRating(GetRating() + upRating);
	}

	void Save()
	{
		ObscuredPrefs.SetInt(ratingKey, rating);
	}

	void Load()
	{
		if (isLoaded) {
			return;
		}
		isLoaded = true;
		rating = ObscuredPrefs.HasKey(ratingKey) ? ObscuredPrefs.GetInt(ratingKey) : InitRating;
	}
}
