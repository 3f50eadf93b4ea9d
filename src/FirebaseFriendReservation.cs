/*
 * Holds the id taken from a launch URL; empty until one arrives.
 */
using UnityEngine;

public class FirebaseFriendReservation : MonoBehaviour {

	static	public string reservationId = string.Empty;
}
