using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// gameobjectpool references gameobjects or "overwrites" if you will. if you want a reference storage then use this guy. it manages parents and activity.
/// </summary>
public class GameObjectPool : GenericPool<GameObject> {

    /// <summary>
    /// the parent of the gameobject
    /// </summary>
    protected GameObject parent;

    /// <summary>
    /// should the created gameobject transform be reset?
    /// </summary>
    protected bool resetTransform;

    /// <summary>
    /// should we set the flags of hidden on the gameobject?
    /// </summary>
    protected bool hideInHierarchy;

    /// <summary>
    /// creates the pool and fills it with copies of the original
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="original"></param>
    /// <param name="resetTransform"></param>
    /// <param name="initialSize"></param>
    /// <param name="Recycler"></param>
    /// <param name="hideInHierarchy"></param>
    public GameObjectPool(GameObject parent, GameObject original, bool resetTransform, int initialSize, Action<GameObject> Recycler = null, bool hideInHierarchy = false) {
        // Disabler and Activator are set before the fill loop because MakeNew calls Disabler on
        // every new copy, and a null delegate there would throw.
        pool = new HashSet<GameObject>();
        this.parent = parent;
        this.original = original;
        this.resetTransform = resetTransform;
        this.Recycler = Recycler;
        Disabler = Disable;
        Activator = Activate;
        this.hideInHierarchy = hideInHierarchy;
        for (int i = 0; i < initialSize; i++) {
            pool.Add(MakeNew());
        }
    }

    /// <summary>
    /// overrides the instantiated function. needed to redo transformation and set up a parent and reset the transform
    /// </summary>
    /// <param name="go"></param>
    protected override void Instantiated(GameObject go) {
        // Reparenting and layer setting apply only to copies of an original; a parent of null
        // leaves the copy at the scene root.
        base.Instantiated(go);
        if (original != null) {
            if (parent != null) {
                go.transform.parent = parent.transform;
                go.SetLayerRecursively(parent.layer);
            }
            if (resetTransform) go.ResetTransform();
        }
    }

    /// <summary>
    /// the disable function. obviously it sets the activeSelf to false, and it hides the gameobject in the hierarchy when hideInHierarchy is set.
    /// </summary>
    /// <param name="go"></param>
    public void Disable(GameObject go) {
        go.SetActive(false);
        // The hide flag is cleared again in Activate, before SetActive(true), so a fetched object
        // shows up in the hierarchy once it is active.
        if (hideInHierarchy) go.hideFlags = HideFlags.HideInHierarchy;
    }

    /// <summary>
    /// sets activeSelf to true.
    /// </summary>
    /// <param name="go"></param>
    public void Activate(GameObject go) {
        if (hideInHierarchy) go.hideFlags = HideFlags.None;
        go.SetActive(true);
    }
}
