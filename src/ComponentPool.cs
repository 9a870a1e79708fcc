using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// componentpool is basically a saving place for used components. components are efficiently removed or disabled, but using a componentpool, you can create and manage "copy" gameobjects that were spawned or created by a specific component. it's for when you don't want to have two gameobjects that have the same function or are purely copies.. an efficient GC.
/// </summary>
/// <typeparam name="T"></typeparam>
public class ComponentPool<T> : GenericPool<T> where T : Component {

    /// <summary>
    /// the attached object, an owner who will make copies of the managed component
    /// </summary>
    protected GameObject attachedObject;

    /// <summary>
    /// The Constructor passed here replaces AddComponent, and it runs once per initial item, so
    /// initialSize 3 adds three components to attachedObject.
    /// </summary>
    public ComponentPool(GameObject attachedObject, int initialSize, Func<T> Constructor = null, Action<T> Recycler = null) {
        pool = new HashSet<T>();
        this.attachedObject = attachedObject;
        this.Constructor = Constructor;
        this.Recycler = Recycler;
        for (int i = 0; i < initialSize; i++) {
            pool.Add(MakeNew());
        }
    }
    protected ComponentPool() { }

    /// <summary>
    /// instantiates a copy of this component. can be overriden by: makes a new item with which fills the pool. the constructor is pretty weird because we should be creating it with the attachedObject in mind.
    /// </summary>
    /// <returns></returns>
    protected override T MakeNew() {

        T item;
        if (Constructor != null) {
            item = Constructor();
        } else {
            // Every pooled item lives on the same attachedObject, so a pool of 5 leaves five T
            // components on one GameObject.
            item = attachedObject.AddComponent<T>();
        }

        return item;
    }
}
