/*
 * Holds a GameController reference assigned in the Unity inspector, with no behaviour of its own.
 */
using UnityEngine;
public class ScreenShot : MonoBehaviour
{
	public GameController GameController;
}
