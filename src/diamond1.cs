// The game's diamond script, only the static members that GM uses; its own behaviour is not part of this project.
using UnityEngine;

public class diamond1 : MonoBehaviour
{
	public static bool moves;
}
