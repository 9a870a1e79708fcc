/*
 * A download that decodes its finished content into a texture created up front, so callers can
 * hold Texture before completion. On completion it fills the texture, runs the base completion,
 * raises OnTextureCompleted and then calls Dispose.
 */
using System;
using System.Linq;
using UnityEngine;

public class TextureDownload : Download
{
	
    /// <summary>Texture build from the downloaded content.</summary>
    private Texture2D texture;
    private bool mipmap;
    private TextureWrapMode wrapMode = TextureWrapMode.Clamp;
    private TextureFormat format = TextureFormat.DXT5;
	
    /// <summary>Texture download event handler.</summary>
    public delegate void CompleteHandler(TextureDownload sender, Texture2D texture);
    /// <summary>Called only when "Texture" is built.</summary>
    public event CompleteHandler OnTextureCompleted;
    /// <summary>Texture built from the downloaded content.</summary>
    public Texture2D Texture { get { return texture; } }
	
	public TextureDownload (string path, PriorityType priority = PriorityType.Normal, TextureWrapMode wrapMode = TextureWrapMode.Clamp) : base(path, priority)
	{
        this.wrapMode = wrapMode;
		Init();
	}
	
    public TextureDownload (string path, TextureFormat format, bool mipmap, PriorityType priority = PriorityType.Normal, TextureWrapMode wrapMode = TextureWrapMode.Clamp) : base(path, priority)
    {
        this.format = format;
        this.mipmap = mipmap;
        this.wrapMode = wrapMode;
        Init();
    }
	
	private void Init ()
	{
        // Creates an 8x8 placeholder in the chosen format; the first constructor keeps DXT5
        // without mipmaps from the field defaults.
        texture = new Texture2D(8, 8, format, mipmap);
        texture.wrapMode = wrapMode;
	}

    protected override void DownloadCompleted ()
    {
        // LoadImageIntoTexture replaces the placeholder's contents and size with the decoded
        // image.
        www.LoadImageIntoTexture(texture);
        base.DownloadCompleted();
		
        if (OnTextureCompleted != null) {
            OnTextureCompleted(this, texture);
        }
        Dispose();
    }
	
    /// <summary>Clears the texture resources.</summary>
	public void Clear ()
	{
        Destroy();
        // Destroy has already cleared the event handlers, so Clear drops subscribers as well. The
        // fresh texture keeps the same format, mipmap and wrap settings.
        texture = new Texture2D(8, 8, format, mipmap);
        texture.wrapMode = wrapMode;
	}
	
    /// <summary>Clears all resources used. After this, it's unusable!</summary>
    public override void Destroy ()
    {
        OnTextureCompleted = null;
        // Textures are engine objects, so they are freed with Object.Destroy rather than left to
        // garbage collection.
        UnityEngine.Object.Destroy(texture);
        texture = null;
		base.Destroy();
	}

}
