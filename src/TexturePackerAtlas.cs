using UnityEngine;
using System.Linq;

/// <summary>
/// a texturepackeratlas as an editor property
/// </summary>
[System.Serializable]
public class TexturePackerAtlas {

    // the name of the atlas
    [SerializeField]
    public string name;

    // is the atlas active?
    [SerializeField]
    public bool enabled;

    // the imagine format of the atlas (this remains static when it's imported in unity)
    [SerializeField]
    public int format;

    // they dimensions are read from the xml definition when the user asks for them.
    // this is added to the collection.
    [SerializeField]
    public int width;

    [SerializeField]
    public int height;

    [SerializeField]
    public int maxWidth;

    [SerializeField]
    public int maxHeight;

    // where is the texturepacker output?
    [SerializeField]
    public string sourcePath;

    // where do we want to copy the texturepacker output?
    [SerializeField]
    public string destPath;

    // is the atlas new?
    [SerializeField]
    public bool isNew;

    /// <summary>
    /// handled the sourcePath in a slightly strange way so that it gets the DataPath (absolute path) and appends the relative path to it.
    /// </summary>
    /// <returns>returns the asbolute or relative path to the source texture file</returns>
    public string GetSourcePath(bool relative = false) {
        string path = sourcePath;
        // Paths without "Assets" pass through unchanged except for the trailing slash.
        if (path.IndexOf("Assets") != -1) {
            
            // For "C:/Proj/Assets/Art", i points just past "Assets", so Substring(i) is "/Art" and
            // the absolute result becomes dataPath + "//Art/".
            int i = path.IndexOf("Assets") + "Assets".Length;
            
            if(i <= path.Length){

                // should we return the absolute path? or the relative path?
                if (relative) {
                    // The relative form keeps everything from "Assets" on, for example
                    // "Assets/Art", which becomes "Assets/Art/".
                    path = path.Substring(path.IndexOf("Assets"));
                }else{
                    path = Application.dataPath +"/"+ path.Substring(i);
                }

            }
        }
        // An empty sourcePath makes path[path.Length-1] throw; any non-empty path ends with exactly one
        // added slash.
        if (path[path.Length-1].CompareTo('/') != 0) path += "/";
        return path;
    }

    /// <summary>
    /// handled the destPath in a slightly strange way so that it gets the DataPath (absolute path) and appends the relative path to it.
    /// </summary>
    /// <returns></returns>
    public string GetDestPath(bool relative = false) {
        string path = destPath;
        if (path.IndexOf("Assets") != -1) {

            // Same rule as GetSourcePath: the part after the first "Assets" is appended to
            // dataPath.
            int i = path.IndexOf("Assets") + "Assets".Length;

            if (i <= path.Length) {

                // should we return the absolute path? or the relative path?
                if (relative)
                {
                    path = path.Substring(path.IndexOf("Assets"));
                }
                else
                {
                    path = Application.dataPath + "/" + path.Substring(i);
                }

            }
        }
        // An empty destPath throws here as well.
        if (path[path.Length - 1].CompareTo('/') != 0) path += "/";
        return path;
    }

    /// <summary>
    /// get the name of the texture
    /// </summary>
    /// <returns></returns>
    public string GetTextureFileName() {
        // All four file names derive from name, so renaming an atlas changes every expected file.
        return name + ".png";
    }

    /// <summary>
    /// get the name of the definition file
    /// </summary>
    /// <returns></returns>
    public string GetDefinitionFileName() {
        return name + ".txt";
    }

    /// <summary>
    /// get the name of the material
    /// </summary>
    /// <returns></returns>
    public string GetMaterialFileName() {
        return name + ".mat";
    }

    /// <summary>
    /// get the name of the prefab
    /// </summary>
    /// <returns></returns>
    public string GetPrefabFileName() {
        return name + ".prefab";
    }

}
