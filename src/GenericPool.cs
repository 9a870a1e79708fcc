using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// T is restricted to UnityEngine.Object so that Instantiate can copy the original.
/// </summary>
public interface IPool<T> where T : UnityEngine.Object{
    // get an item (or create a new one if the pool is empty)
    T Get();
    // return item to pool
    void Return(T item);
    // copy the whole pool
    void CopyTo (T[] array);
    // number of pooled items
    int Count { get; }
}
/// <summary>
/// generic pool manages components. they're useful when you're reusing entities. it keeps track of the count of each item and removes/disables it based on the implementation given (Activate/ Disable). it's also useful for instantiation of things that aren't prefabs or time based.
/// </summary>
/// <typeparam name="T"></typeparam>
public class GenericPool<T> : UnityEngine.Object, IPool<T> where T : UnityEngine.Object {

    // holds all the stored objects
    protected HashSet<T> pool;

    // making a new object from any type
    protected T original;

    // making a new object from a component type
    protected Func<T> Constructor;

    // recycler is what happens before the object is disabled / removed
    protected Action<T> Recycler;

    // disabler is what happens when it's returned
    protected Action<T> Disabler;

    // activator is what happens when it's asked for
    protected Action<T> Activator;
    /// <summary>
    /// Only one of original and Constructor is set by each constructor; MakeNew tries original
    /// first.
    /// </summary>
    public GenericPool(T original, int initialSize, Action<T> Recycler, Action<T> Disabler, Action<T> Activator) {
        pool = new HashSet<T>();
        this.original = original;
        this.Recycler = Recycler;
        this.Disabler = Disabler;
        this.Activator = Activator;
        for (int i = 0; i < initialSize; i++) {
            pool.Add(MakeNew());
        }
    }

    public GenericPool(Func<T> Constructor, int initialSize, Action<T> Recycler, Action<T> Disabler, Action<T> Activator) {
        pool = new HashSet<T>();
        this.Constructor = Constructor;
        this.Recycler = Recycler;
        this.Disabler = Disabler;
        this.Activator = Activator;
        for (int i = 0; i < initialSize; i++) {
            pool.Add(MakeNew());
        }
    }


    protected GenericPool() { }

    /// <summary>
    /// get an object from the pool. if the pool is empty we create a new one.
    /// </summary>
    /// <returns></returns>
    T IPool<T>.Get() {

        T item;

        // An empty pool never fails: it grows by one new item, which goes to the caller and not
        // into the set.
        if (Count == 0) {
            item = MakeNew();
        } else {
            // HashSet order is unspecified, so which pooled item comes back is arbitrary.
            item = pool.First();
            pool.Remove(item);
        }
        if (Activator != null) Activator(item);
        return item;

    }

    /// <summary>
    /// recycle and put an item back in the pool.
    /// </summary>
    void IPool<T>.Return(T objectToPool) {
        if (Recycler != null) Recycler(objectToPool);
        if (Disabler != null) Disabler(objectToPool);
        // Because the pool is a set, returning the same item twice stores it once, so Count does
        // not grow.
        pool.Add(objectToPool);
    }

    /// <summary>
    /// copy out the pool into the array.
    /// </summary>
    void IPool<T>.CopyTo(T[] array) {
        pool.CopyTo(array);
    }

    public int Count {
        get { return pool.Count; }
    }

    /// <summary>
    /// instantiate the original, or create a new instance if there isn't an original. made it protected so that you can override it
    /// <remarks>
    /// constructor is for creating a copy with the constructor, but if you want to instantiate from a type without a reference to an original, then use this function and override it.
    /// </remarks>
    /// </summary>
    /// <returns></returns>
    protected virtual T MakeNew() {
        T newObject;
        if (original != null) {
            // Both creation paths call Disabler without a null check, so subclasses that leave it
            // null must override MakeNew.
            newObject = Instantiate(original) as T;
            Instantiated(newObject);
            Disabler(newObject);
        } else if (Constructor != null) {
            newObject = Constructor();
            Instantiated(newObject);
            Disabler(newObject);
        } else {
            // With neither source, null is returned and added to the set as well, so a pool of
            // size 3 holds one null entry.
            newObject = null;
            Debug.Log("couldn't create object for pool because there was no original to copy and no constructor provided.");
        }
        return newObject;
    }

    protected virtual void Instantiated(T copy) {
    }
}
