/*
 * Saves a StadiumPiece as three Int32 values (location, level, roof type) followed by four Boolean
 * flags (corner, under construction, left cap, right cap). Read restores them in exactly that
 * order.
 */
using UnityEngine;

using System;

public class ES2UserType_StadiumPiece : ES2Type
{
	public ES2UserType_StadiumPiece() : base(typeof(StadiumPiece)){}

	public override void Write(object obj, ES2Writer writer)
	{
		StadiumPiece data = (StadiumPiece) obj;
		writer.Write(data.pieceLocation);
		writer.Write(data.pieceLevel);
		writer.Write(data.roofType);
		writer.Write(data.isCorner);
		writer.Write(data.underConstruction);
		writer.Write(data.leftCap);
		writer.Write(data.rightCap);
	}

	public override object Read(ES2Reader reader)
	{
		StadiumPiece data = new StadiumPiece();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		StadiumPiece data = (StadiumPiece) c;
		data.pieceLocation = reader.Read<System.Int32>();
		data.pieceLevel = reader.Read<System.Int32>();
		data.roofType = reader.Read<System.Int32>();
		// The four flags share one type, so swapping two of them on one side would give no read
		// error but would exchange their values.
		data.isCorner = reader.Read<System.Boolean>();
		data.underConstruction = reader.Read<System.Boolean>();
		data.leftCap = reader.Read<System.Boolean>();
		data.rightCap = reader.Read<System.Boolean>();
	}
}
