/*
 * Swaps the shared materials of each MeshRenderer under this object, inactive children included,
 * between paired A and B materials. A renderer is switched only when its current material's name
 * matches one side of a pair, and the first matching pair in the array wins.
 */
using UnityEngine;
//=============================
//Materialバトルしたい時に使え
//=============================
public class Animation_changeMaterial : MonoBehaviour {
public enum enum_MaterialType{
	Material_A = 0,Material_B
}
public enum_MaterialType e_MaterialType;

[System.Serializable]
private class Class_Materials
{
	public Material Material_A;
	public Material Material_B;
}
[SerializeField]
private Class_Materials[] C_Materials;

	public void ChangeMaterial(enum_MaterialType M_Type)
	{
		GameObject go = gameObject;
		MeshRenderer[] mR = go.transform.GetComponentsInChildren<MeshRenderer>(true);
		for(int i=0;i<mR.Length;i++)
		{
			if(M_Type == enum_MaterialType.Material_B)
			{
				for(int x=0;x<C_Materials.Length;x++)
				{
					// Compares by name, not by reference, so any material with the same name as a
					// pair entry counts as a match.
					if(mR[i].GetComponent<Renderer>().sharedMaterial.name == C_Materials[x].Material_A.name)
					{
						// Assigning sharedMaterial avoids creating a per-renderer copy of the
						// material.
						mR[i].sharedMaterial = C_Materials[x].Material_B;
						break;
					}
				}
			}
			if(M_Type == enum_MaterialType.Material_A)
			{
				for(int x=0;x<C_Materials.Length;x++)
				{
					if(mR[i].GetComponent<Renderer>().sharedMaterial.name == C_Materials[x].Material_B.name)
					{
						mR[i].sharedMaterial = C_Materials[x].Material_A;
						break;
					}
				}
			}
		}
		go = null;mR = null;
	}
}
