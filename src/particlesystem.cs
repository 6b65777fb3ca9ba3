// The game's particle script, only the static members that GM uses; its own behaviour is not part of this project.
using UnityEngine;

public class particlesystem : MonoBehaviour
{
	public static GameObject ball;
}
