/*
 * Shows textures[index] on a sibling UITexture; changing index at runtime, for example from an
 * animation, swaps the texture and resizes the widget to match on the next Update.
 */
using UnityEngine;

public class NGUIMovieClip : MonoBehaviour
{
	public Texture2D[] textures;

	public int index;

	private UITexture texture;

	private void Awake()
	{
		texture = GetComponent<UITexture>();
	}

	private void Start()
	{
		ChangeTexture();
	}

	private void Update()
	{
		if (texture.mainTexture != textures[index])
		{
			ChangeTexture();
		}
	}

	private void ChangeTexture()
	{
		texture.mainTexture = textures[index];
		texture.MakePixelPerfect();
	}
}
