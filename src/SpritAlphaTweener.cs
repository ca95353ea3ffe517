/*
 * Every frame, writes the Alpha field into the material's colour. The RGB is kept at white.
 */
using UnityEngine;
public class SpritAlphaTweener : MonoBehaviour
{
	[Range(0,1)]
	public float Alpha;
	
	public Material currentMat;

	private Color CurrentColor = new Color(1.0f,1.0f,1.0f,1.0f);
	
	private void Update()
	{
		// The whole colour is reassigned each frame, so any other tint on the material is replaced
		// by white.
		CurrentColor.a = Alpha;
		currentMat.color = CurrentColor;
	}
}
