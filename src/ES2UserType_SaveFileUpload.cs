/*
 * Gives SaveFileUpload a serializer that writes nothing. Read only constructs a new instance, so
 * none of the saved object's values come back.
 */
using UnityEngine;


public class ES2UserType_SaveFileUpload : ES2Type
{
	public ES2UserType_SaveFileUpload() : base(typeof(SaveFileUpload)){}

	public override void Write(object obj, ES2Writer writer)
	{
		SaveFileUpload data = (SaveFileUpload) obj;
	}

	public override object Read(ES2Reader reader)
	{
		SaveFileUpload data = new SaveFileUpload();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		SaveFileUpload data = (SaveFileUpload) c;
	}
}
