/*
 * Applies one skin to both the board border and the background; skinNumber is clamped first, so 7
 * with three skins uses index 2.
 */
using UnityEngine;

public class ChangeBoardMaterial : MonoBehaviour {

	public Material[] skins;
	public int skinNumber;
	public Renderer rendBorder;
	public Renderer rendBg;
	
	void Start () {
		skinNumber = Mathf.Clamp(skinNumber, 0, skins.Length-1);
		rendBorder.sharedMaterial = skins[skinNumber];
		rendBg.sharedMaterial = skins[skinNumber];
	}

}
