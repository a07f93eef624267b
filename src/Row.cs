/*
 * Wraps a GameObject array in a serializable class so Unity can store it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Row
{
	public GameObject[] col;
	 
}
