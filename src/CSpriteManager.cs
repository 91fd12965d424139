/*
 * Loads atlas frame descriptions from XML text assets under Resources into a two-level map, keyed
 * first by asset path and then by frame name, and serves lookups from it. Get finds or creates the
 * scene's component and calls Init, which loads a fixed list of atlases in turn. Each SubTexture
 * element becomes a CSprite that carries UVCutter tiling and offset, a 0.01 scale and flipped UV
 * corners.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class CSpriteManager : MonoBehaviour {
	Dictionary<string, Dictionary<string, CSprite>> dictionaryOfSprites;
	
	static CSpriteManager instance = null;
	/// <summary>
	/// Init runs only while the cached instance is null, so atlases load on the first Get and later
	/// calls return the cached component.
	/// </summary>
	public static CSpriteManager Get(){
		if (instance == null){
			instance = FindObjectOfType(typeof(CSpriteManager)) as CSpriteManager;
			if (instance == null)
				instance = new GameObject("CSpriteManager").AddComponent<CSpriteManager>();
			
			instance.Init();
		}
		
		return instance;
	}

	public Dictionary<string, Dictionary<string, CSprite>> GetDictionaryOfSprites()
	{
		return dictionaryOfSprites;
	}

	/// <summary>
	/// Indexes directly, so an unknown fileName throws KeyNotFoundException rather than returning
	/// null as GetSprite does.
	/// </summary>
	public Dictionary<string, CSprite> GetSpritesDictionary(string fileName)
	{
		return dictionaryOfSprites[fileName];
	}
	
	void Init()
	{
		// Each call below adds its path as a new key, so listing a path twice would make
		// Dictionary.Add throw.
		dictionaryOfSprites = new Dictionary<string, Dictionary<string, CSprite>>();
		LoadSprites("design1_elements");
		LoadSprites("design1_walls");
		LoadSprites("episode2_elements");
		LoadSprites("episode2_walls");
		LoadSprites("episode0_elements");
		LoadSprites("episode0_walls");
		LoadSprites("episode0_curtains");
		LoadSprites("episode1_walls");
		LoadSprites("episode1_elements");
		LoadSprites("episode1_mats");
		LoadSprites("episode1_door");
		LoadSprites("map_elements");
		LoadSprites("hero_idle");
		LoadSprites("hero_action");
		LoadSprites("hero_action_in");
		LoadSprites("drinks");
		LoadSprites("fruits");
		LoadSprites("hearts");
		LoadSprites("beaver_face");
		LoadSprites("BentoElements");
		LoadSprites("cookies");
		LoadSprites("fishes");
		LoadSprites("flowers");
		LoadSprites("icecream");
		LoadSprites("coin_big");
		LoadSprites("coin_small");
		LoadSprites("origami_pelmen");
		LoadSprites("dots");
		LoadSprites("pan");
		LoadSprites("shashlik");
		LoadSprites("tea");
		LoadSprites("tea_water");
	}
	
	
	void Update()
	{
	
	}
	
	/// <summary>
	/// Checks the file key, its map, the frame key and the frame in that order, logging which step
	/// failed and returning null.
	/// </summary>
	public CSprite GetSprite(string fileName, string texName)
	{
		if (!dictionaryOfSprites.ContainsKey(fileName))
		{
			Debug.LogError("CSpriteManager::GetSprite(" + fileName + "," + texName + ") error - file " + fileName + " not foud");
			return null;
		}
		
		Dictionary<string, CSprite> dict = dictionaryOfSprites[fileName];
		if (dict == null)
		{
			Debug.LogError("CSpriteManager::GetSprite(" + fileName + "," + texName + ") error - dictionary for " + fileName + " not foud");
			return null;
		}
		if (!dict.ContainsKey(texName))
		{
			Debug.LogError("CSpriteManager::GetSprite(" + fileName + "," + texName + ") error - sprite for " + texName + " not foud");
			return null;
		}
		
		
		CSprite spr = dict[texName];
		if (spr == null)
		{
			Debug.LogError("CSpriteManager::GetSprite(" + fileName + "," + texName + ") error - sprite for " + texName + " not foud");
			return null;
		}
		
		return spr;
	}
	
	public void LoadSprites(string path)
	{
		TextAsset txtAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, external entities and DTDs referenced by the text are not fetched.
		xmlDoc.XmlResolver = null;
		xmlDoc.Load(new StringReader(txtAsset.text));
		XmlNode node = xmlDoc.FirstChild;
		
		Dictionary<string, CSprite> dict = new Dictionary<string, CSprite>();
		// Only top-level nodes are scanned, and only SubTexture children of a top-level sprites
		// element become frames.
		while (node != null)
		{
			if (node.Name == "sprites")
			{
				for (XmlNode childNode = node.FirstChild; childNode != null; childNode = childNode.NextSibling)
				{
					if (childNode.Name == "SubTexture")
					{
						string name = childNode.Attributes["name"].Value;
						float x = float.Parse(childNode.Attributes["x"].Value);
						float y = float.Parse(childNode.Attributes["y"].Value);
						float height = float.Parse(childNode.Attributes["height"].Value);
						float width = float.Parse(childNode.Attributes["width"].Value);
						float textureWidth = float.Parse(childNode.Attributes["tw"].Value);
						float textureHeight = float.Parse(childNode.Attributes["th"].Value);
						Rect rect = new Rect(x, y, width, height);
						Vector2 tiling = Vector2.zero;
						Vector2 offset = Vector2.zero;
						UVCutter.ConvertRectToUV(rect, new Vector2(textureWidth,textureHeight), ref tiling, ref offset);
						
						CSprite newFrame;
						
						// An sw attribute selects the trimmed constructor, and then sh, scx, scy,
						// scw and sch must all be present.
						if (childNode.Attributes["sw"] != null)
						{
							float sourceSizeWidth = float.Parse(childNode.Attributes["sw"].Value);
							float sourceSizeHeight = float.Parse(childNode.Attributes["sh"].Value);
							
							float sourceColorMaskPosX = float.Parse(childNode.Attributes["scx"].Value);
							float sourceColorMaskPosY = float.Parse(childNode.Attributes["scy"].Value);
							float sourceColorMaskSizeWidth = float.Parse(childNode.Attributes["scw"].Value);
							float sourceColorMaskSizeHeight = float.Parse(childNode.Attributes["sch"].Value);
							
							newFrame = new CSprite(tiling, offset, width, height, new Vector2(sourceSizeWidth, sourceSizeHeight), new Vector2(sourceColorMaskPosX, sourceColorMaskPosY), new Vector2(sourceColorMaskSizeWidth, sourceColorMaskSizeHeight));
						}
						else
						{
							newFrame = new CSprite(tiling, offset, width, height);
						}
						
						
						// Atlas y grows downward; after the 1 - v flips below, uvFrom is the
						// frame's bottom-left corner and uvTo its top-right. Example: x 0, y 0,
						// 64x32 in a 256x128 atlas gives uvFrom (0, 0.75) and uvTo (0.25, 1).
						newFrame.uvFrom = new Vector2(x / textureWidth, (y + height) / textureHeight);
						newFrame.uvTo = new Vector2((x + width) / textureWidth, y / textureHeight);
						newFrame.uvFrom.y = 1f - newFrame.uvFrom.y;
						newFrame.uvTo.y = 1f - newFrame.uvTo.y;
						
						// A repeated name in one file makes Add throw.
						dict.Add(name, newFrame);
					}
				}		
			}
			node = node.NextSibling;
		}
		
		// Creates the outer map if LoadSprites is called before Init has set it.
		if (dictionaryOfSprites == null)
			dictionaryOfSprites = new Dictionary<string, Dictionary<string, CSprite>>();
		
		dictionaryOfSprites.Add(path, dict);
	}
}
