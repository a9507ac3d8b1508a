/*
 * Records a rating value with the time it was taken.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class ManagedRating
{
	public ManagedRating()
	{
	}

	public int rating;

	public DateTime timestamp;
}
