/*
 * Static player stats; Initialize sets only speed, to 5.
 */
using UnityEngine;

public class PlayerProfile : MonoBehaviour
{
	public static int toughness;
	public static int speed;
	public static int perception;

	public static void Initialize()
	{
		speed = 5;
	}
}
