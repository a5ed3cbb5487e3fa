/*
 * Applies the texture for the saved upgrade level to every listed ninja mesh, then passes that
 * level to a DonePlayerHealth on this object if one exists.
 */
using UnityEngine;

public class PlayerTextures : MonoBehaviour {


	public Texture[] ninjaTextures;
	public GameObject[] NinjaMeshRenderers;

	void Start () {
		UpdateNinjaTextures ();
	}
	
	public void UpdateNinjaTextures()
	{
		int selected_upgrade_level = PlayerPrefs.GetInt ("selected_upgrade_level",0);
		Debug.Log(selected_upgrade_level);
		for (int i = 0; i < NinjaMeshRenderers.Length; i++) {
			// Writing to sharedMaterial changes the material asset, so every renderer using that
			// material shows the new texture.
			NinjaMeshRenderers[i].GetComponent<SkinnedMeshRenderer>().sharedMaterial.mainTexture = ninjaTextures[selected_upgrade_level];
		}

		if(this.transform.GetComponent<DonePlayerHealth>()){
						this.transform.GetComponent<DonePlayerHealth>().updateNinjaHealth(selected_upgrade_level);
		}
	}
}
