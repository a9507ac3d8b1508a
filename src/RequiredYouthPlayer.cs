/*
 * Serializable request for a youth player by position and potential, with a time and a desperation
 * flag.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class RequiredYouthPlayer
{

	public int position;
	public int potential;
	public DateTime time;
	public bool isDesperate;
}
