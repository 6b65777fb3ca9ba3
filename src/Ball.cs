// The game's kite (ball) script, only the static members that GM uses; its own behaviour is not part of this project.
using UnityEngine;

public class Ball : MonoBehaviour
{
	public static bool moves;
}
