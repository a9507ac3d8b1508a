/*
 * Groups attribute changes under one timestamp; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class ManagedAttributes
{
	
	public ManagedAttributes()
	{
	}

	public DateTime timestamp;
	public List<ManagedAttributeChange> attributes = new List<ManagedAttributeChange>();

}
