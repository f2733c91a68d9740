/*
 * Static flags and counters for pause, level completion, game over, sound and scene choice,
 * readable and writable from any code.
 */
using UnityEngine;

public class Constants : MonoBehaviour {
	public static bool pausecontroller = false;
	public static bool levelComplete = false;
	public static bool isGameOver = false;
	public static bool isLevelComplete = false;
	public static bool addTableCheck = false;
	public static bool sound = true;
	public static int JetsCount = 1;
	public static int carScene = 1;
}
