/*
 * Static helpers that turn a pixel rectangle in a texture, measured with y downward, into Unity
 * texture tiling and offset, measured with y upward. The grid variants build the rectangle from
 * column, row and cell size, optionally shifted by a pixel origin.
 */
using UnityEngine;

public class UVCutter : MonoBehaviour {
	
	public static void GetUVFromID(Texture2D texture, int col, int row, float width, float height, ref Vector2 tiling, ref Vector2 offset)
	{
		Rect rect = new Rect (col * width, row * height, width, height);
		GetUVFromRect(texture, rect, ref tiling, ref offset);
	}
	
	public static void GetUVFrom(Texture2D texture, int offsetX, int offsetY, int col, int row, float width, float height, ref Vector2 tiling, ref Vector2 offset)
	{
		Rect rect = new Rect(offsetX + col * width, offsetY + row * height, width, height);
		GetUVFromRect(texture, rect, ref tiling, ref offset);
	}
	
	public static void GetUVFromRect(Texture2D texture, Rect rect, ref Vector2 tiling, ref Vector2 offset)
	{
		float xstart = rect.x / texture.width;
		float ystart = rect.y / texture.height;
		float xend = xstart + rect.width / texture.width;
		float yend = ystart + rect.height / texture.height;
		
		tiling.x = xend - xstart;
		tiling.y = yend - ystart;
		offset.x = xstart;
		// Flips y: offset.y is the distance from the texture's bottom to the rect's bottom.
		// Example: a 256-high texture with rect y 64 and height 32 gives (256 - 64 - 32) / 256 =
		// 0.625.
		offset.y = (texture.height - rect.y - rect.height) / texture.height;
	}
	
	public static void ConvertRectToUV(Rect rect, Vector2 textureSize, ref Vector2 tiling, ref Vector2 offset)
	{
		float xstart = rect.x / textureSize.x;
		float ystart = rect.y / textureSize.y;
		float xend = xstart + rect.width / textureSize.x;
		float yend = ystart + rect.height / textureSize.y;
		
		tiling.x = xend - xstart;
		tiling.y = yend - ystart;
		offset.x = xstart;
		offset.y = (textureSize.y - rect.y - rect.height) / textureSize.y;
	}
}
