/*
 * Saves a PlayerForBestTeamList as its one List field and restores it as a list of
 * PlayerForBestTeam values.
 */
using UnityEngine;

using System.Collections.Generic;

public class ES2UserType_PlayerForBestTeamList : ES2Type
{
	public ES2UserType_PlayerForBestTeamList() : base(typeof(PlayerForBestTeamList)){}

	public override void Write(object obj, ES2Writer writer)
	{
		PlayerForBestTeamList data = (PlayerForBestTeamList) obj;
		writer.Write(data.List);
	}

	public override object Read(ES2Reader reader)
	{
		PlayerForBestTeamList data = new PlayerForBestTeamList();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		PlayerForBestTeamList data = (PlayerForBestTeamList) c;
		// The field is reassigned, so the instance drops whatever list it held before.
		data.List = reader.ReadList<PlayerForBestTeam>();
	}
}
