using UnityEngine;

public class ChinaMaterialLoader : MonoBehaviour 
{
	//Two lists that link by elements at the same index (int <-> string)
	public int[] materialIndex;
	/// <summary>
	/// Must be at least as long as materialIndex. Each index must be inside the renderer's material
	/// array.
	/// </summary>
	public string[] materialName;
	
	// Use this for initialization
	void Start () 
	{
		//Replace with appropriate new materials
		if (Application.identifier == "com.jallevik.sm2018")
		{
			Material[] newMaterials = GetComponent<MeshRenderer>().sharedMaterials;
			for (int i = 0; i < materialIndex.Length; i++)
			{
				// An unknown resource name loads null and leaves that slot empty.
				newMaterials[materialIndex[i]] = Resources.Load<Material>(materialName[i]);
			}
			// sharedMaterials returns an array copy, so edits only apply once it is assigned back.
			GetComponent<MeshRenderer>().sharedMaterials = newMaterials;
		}
	}
}
