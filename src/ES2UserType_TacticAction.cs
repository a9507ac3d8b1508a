/*
 * Gives TacticAction a serializer that writes nothing. Read only constructs a new TacticAction, so
 * none of the saved object's values are restored.
 */
using UnityEngine;


public class ES2UserType_TacticAction : ES2Type
{
	public ES2UserType_TacticAction() : base(typeof(TacticAction)){}

	public override void Write(object obj, ES2Writer writer)
	{
		TacticAction data = (TacticAction) obj;
	}

	public override object Read(ES2Reader reader)
	{
		TacticAction data = new TacticAction();
		Read(reader, data);
		return data;
	}

	public override void Read(ES2Reader reader, object c)
	{
		TacticAction data = (TacticAction) c;
	}
}
