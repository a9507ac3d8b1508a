/*
 * Pairs an attribute id with a fractional change amount.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class ManagedAttributeChange
{
	public ManagedAttributeChange()
	{
	}
	public int attrid;
	public double change;
}
