/*
 * Reports whether an atlas holds a sprite with exactly the given name.
 */
using System.Linq;

public static class UIAtlasExtensions
{
	public static bool ContainsSprite(this UIAtlas atlas, string spriteName)
	{
		return atlas.spriteList.FirstOrDefault((UISpriteData s) => s.name.Equals(spriteName)) != null;
	}
}
