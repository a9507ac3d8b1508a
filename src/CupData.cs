/*
 * Holds a cup's display name and logo file name, filled from one name pack row.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.Serialization.Formatters.Binary;
public class CupData
{

	public string Name;
	
	public string LogoFilename;
	
	public CupData ()
	{}

	public void LoadNamePack(string[] fields)
	{
		string cupid = fields [0];
		if (fields.Length > 1)
		{
			this.Name = fields [1];
		}
		if(fields.Length > 3)
		{
			LogoFilename = fields[3];
		}
		// When fields[4] is "1", fields[3] is prefixed with the game's cup image URL instead of
		// being used as it is.
		if(fields.Length > 4 && fields[4] == "1")
		{
			LogoFilename = Game.instance.NamePackCupImageURL + fields[3];
		}

	}
}
