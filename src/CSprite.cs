/*
 * Describes one atlas frame: material tiling and offset, a local scale at 0.01 units per pixel,
 * and UV corners that the loader fills in. The longer constructor also derives a mesh offset from
 * the source size and color-rect position, and it marks the frame as trimmed.
 */
using UnityEngine;

public class CSprite
{
	public Vector2 tiling;
	public Vector2 offset;
	public Vector3 size;
	public Vector2 uvFrom = Vector2.zero;
	public Vector2 uvTo = Vector2.one;
	public Vector3 meshOffset;
	public bool IsTrimmed;
	
	public CSprite(Vector2 tiling, Vector2 offset, float width, float height)
	{
		this.tiling = tiling;
		this.offset = offset;
		this.size = new Vector3(width*0.01f, height*0.01f, 1f);
		this.meshOffset = Vector3.zero;
		IsTrimmed = false;
	}
	
	public CSprite(Vector2 tiling, Vector2 offset, float width, float height, Vector2 sourceSize, Vector2 sourceColorPos, Vector2 sourceColorSize)
	{
		this.tiling = tiling;
		this.offset = offset;
		this.size = new Vector3(width * 0.01f, height * 0.01f, 1f);
		
		Vector3 mo = Vector3.zero;
		// Example: sourceSize.x 100 and sourceColorPos.x 20 give ((100 - 20) * 0.5 - 100) * 0.01 =
		// -0.6.
		mo.x = (sourceSize.x - sourceColorPos.x) * 0.5f - sourceSize.x;
		mo.y = (sourceSize.y - sourceColorPos.y) * 0.5f - sourceSize.y;
		mo *= 0.01f;
		this.meshOffset = mo;
		
		IsTrimmed = true;
	}
	public void ApplyToGameObject(GameObject obj, int materialID)
	{
		obj.renderer.materials[materialID].mainTextureOffset = offset;
		obj.renderer.materials[materialID].mainTextureScale = tiling;
		obj.transform.localScale = size;
	}
}
