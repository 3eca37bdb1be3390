using UnityEngine;

/// <summary>
/// A figure's look: its material, and the base and sub models shown, each a child of its root by name.
/// </summary>
public class SimplePeopleSetter : MonoBehaviour {
	public Material targetMaterial;
	public string baseTypeName;
	public string subTypeName;
	public SkinnedMeshRenderer[] renderers;
	public Transform baseTypeRoot;
	public Transform subTypeRoot;

	public void SetMaterial (Material material) {
		targetMaterial = material;
		foreach (SkinnedMeshRenderer r in renderers) {
			r.material = material;
		}
	}

	public void SetBaseType (string name) {
		baseTypeName = name;
		ShowOnly(baseTypeRoot, name);
	}

	public void SetSubType (string name) {
		subTypeName = name;
		ShowOnly(subTypeRoot, name);
	}

	static void ShowOnly (Transform root, string name) {
		for (int i = 0; i < root.childCount; i++) {
			root.GetChild(i).gameObject.SetActive(root.GetChild(i).name == name);
		}
	}
}
