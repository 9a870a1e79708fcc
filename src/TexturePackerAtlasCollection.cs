using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// contains texturepackeratlases as a unity editor property
/// </summary>
[System.Serializable]
public class TexturePackerAtlasCollection : ScriptableObject {

    [SerializeField]
    private List<TexturePackerAtlas> items;

    public TexturePackerAtlasCollection() {
        items = new List<TexturePackerAtlas>();
    }

    /// <summary>
    /// add an atlas.
    /// </summary>
    /// <param name="atlas"></param>
    public void AddAtlas(TexturePackerAtlas atlas) {
        items.Add(atlas);
    }

    /// <summary>
    /// get an atlas at index n.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public TexturePackerAtlas GetAtlas(int index) {
        return items[index];
    }

    /// <summary>
    /// remove an atlas
    /// </summary>
    /// <param name="atlas"></param>
    public void RemoveAtlas(TexturePackerAtlas atlas) {
        items.Remove(atlas);
    }

    /// <summary>
    /// get a list of atlases
    /// </summary>
    /// <returns></returns>
    public List<TexturePackerAtlas> GetAtlases() {
        return items;
    }

    /// <summary>
    /// the amount of atlases.
    /// </summary>
    public int Count {
        get { return items.Count; }
    }

    /// <summary>
    /// cleans up the list. total pita. removes all entries that point to Assets.
    /// </summary>
    public void CheckUnassignedAtlases() {
        // An atlas whose source and dest relative paths both reduce to "Assets" once slashes are
        // removed, such as "Assets/", counts as unassigned and is removed.
        for (int i = 0; i < items.Count; i++)
        {
            TexturePackerAtlas atlas = items[i];
            if (
                atlas.GetSourcePath(true).Replace("/", string.Empty) == "Assets" &&
                atlas.GetDestPath(true).Replace("/", string.Empty) == "Assets"
                ) {
                RemoveAtlas(atlas);
                // list gets shorter so we need to go one index lower.
                i--;
            }
        }
    }
}
