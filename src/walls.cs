// The game's wall script, only the static members that GM uses; its own behaviour is not part of this project.
using UnityEngine;

public class walls : MonoBehaviour
{
	public static int index;
}
