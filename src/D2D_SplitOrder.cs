/*
 * Names three split choices: default, keep the largest, keep the smallest.
 */
using UnityEngine;

public enum D2D_SplitOrder
{
	Default        = 0,
	KeepLargest    = 1,
	KeepSmallest   = 2,
}
