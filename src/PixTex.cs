/*
 * Pixel position and colour, as collected by SelfieCam.SetupCamSettings.
 */
using UnityEngine;

public class PixTex  {
	public int x;
	public int y;
	public Color color;
}
