using UnityEngine;

/// <summary>
/// End of a training; HUDScript raises levelUp when the counted XP reaches a new level.
/// </summary>
public class trainingEndScript : MonoBehaviour {

	public static bool levelUp;
}
