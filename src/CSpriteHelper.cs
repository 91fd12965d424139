/*
 * Looks up a named frame through the shared sprite manager and copies its offset, tiling and scale
 * onto one material slot; Awake does this for slot 0 when autoSetup is set.
 */
using UnityEngine;

public class CSpriteHelper : MonoBehaviour {
	CSpriteManager spriteManager;
	public string fileName;
	public string spriteName;
	public bool autoSetup;
	
	void Awake()
	{
		spriteManager = CSpriteManager.Get();
		if (autoSetup)
		{
			SetupToLayer(0);
		}
	}
	
	public void SetupToLayer(int layer)
	{
		CSprite sprite = spriteManager.GetSprite(fileName, spriteName);
		renderer.materials[layer].mainTextureOffset = sprite.offset;
		renderer.materials[layer].mainTextureScale = sprite.tiling;
		transform.localScale = sprite.size;
	}
}
