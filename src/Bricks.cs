// The game's brick script, only the static members that GM uses; its own behaviour is not part of this project.
using UnityEngine;

public class Bricks : MonoBehaviour
{
	public static bool moves;

	public static GameObject ball;

	public static GameObject brickfinal;

	public static GameObject brickchallange3;
}
