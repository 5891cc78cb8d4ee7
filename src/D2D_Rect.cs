/*
 * Holds integer minimum and maximum X and Y bounds of a rectangle.
 */
using UnityEngine;

public struct D2D_Rect
{
	public int XMin, XMax, YMin, YMax;
}
