/*
 * Object pooling. Pool keeps a list of PoolItem components and hands them out by slot or at
 * random. A PoolItem returns itself through Remove, which calls PlaceItem on its owning pool.
 * InstancePool fills the list by instantiating prefabs in round-robin order, and builds one more
 * item when the list is empty. Every item must be given its pool through Init before Remove is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstancePool : Pool
{
    public GameObject[] prefabs;
    private int spawnedPrefabNum;

    private int prefabCount;

    /// <summary>
    /// Tops the list up to size, so items already present count toward it, then re-initialises
    /// every item with this pool.
    /// </summary>
    public override void Init(int size)
    {
        if (anchor == null)
            anchor = transform;

        poolItems.Capacity = size;
        prefabCount = prefabs.Length;

        // For example, with 3 prefabs and size 5, prefabs are created in the order 0,1,2,0,1.
        for (int i = poolItems.Count; i < size; i++)
            CreateItem();

        InitItems();
    }

    public override void Init()
    {
        // Creates no items; it only initialises the ones already in the list.
        prefabCount = prefabs.Length;
        base.Init();
    }

    private void CreateItem()
    {
        // prefabs must not be empty, and each prefab must carry a PoolItem component, or item.Init
        // fails.
        GameObject gameObj = Instantiate(prefabs[spawnedPrefabNum]) as GameObject; 
        PoolItem item = gameObj.GetComponent<PoolItem>();      
        item.Init(this);
        poolItems.Add(item);
        // Items are parented under anchor, which is only set by Init, so an Init call should come
        // first.
        gameObj.transform.parent = anchor;

        spawnedPrefabNum++;

        if (spawnedPrefabNum >= prefabCount)
            spawnedPrefabNum = 0;
    }

    public override T GetRandomItem<T>()
    {
        if (poolItems.Count == 0)
            CreateItem();

        return base.GetRandomItem<T>();
    }

    public override T GetItem<T>(int slot)
    {
        if (poolItems.Count == 0)
            CreateItem();

        // An out-of-range slot falls back to slot 0 instead of returning null, as the base class
        // would.
        if (poolItems.Count <= slot)
            return poolItems.Pop(0) as T;

        return poolItems.Pop(slot) as T;
    }
}

public class Pool : MonoBehaviour
{

    protected Transform anchor;

    public List<PoolItem> poolItems;

    public int Size { get { return poolItems.Count; } }

    public virtual void Init()
    {
        // Items are parented to this object unless an anchor was set earlier.
        if (anchor == null)
            anchor = transform;

        InitItems();
    }

    public virtual void Init(int size)
    {
        poolItems.Capacity = size;
        Init();
    }

    public void InitItems()
    {
        foreach (PoolItem item in poolItems)
            item.Init(this);
    }

    public virtual T GetRandomItem<T>() where T : PoolItem
    {
        return poolItems.PopRandom() as T;
    }

    /// <summary>
    /// Returns null when slot is past the end of the list.
    /// </summary>
    public virtual T GetItem<T>(int slot = 0) where T : PoolItem
    {
        if (poolItems.Count <= slot)
            return null;
        return poolItems.Pop(slot) as T;
    }

    public virtual T PeekItem<T>(int slot = 0) where T : PoolItem
    {
        if (poolItems.Count <= slot)
            return null;

        return poolItems[slot] as T;
    }

    /// <summary>
    /// Adds the item to the end of the list, calls its Reset and reparents it. Calling it twice for
    /// the same item adds that item twice.
    /// </summary>
    public void PlaceItem(PoolItem poolItem)
    {
        poolItems.Add(poolItem);
        poolItem.Reset();
        poolItem.transform.parent = anchor;
    }
}

public class PoolItem : MonoBehaviour
{
    private Pool pool;

    public virtual void Init(Pool pool)
    {
        this.pool = pool;
    }

    public virtual void Reset()
    {

    }

    /// <summary>
    /// CancelInvoke drops any pending Invoke calls on this component before it goes back to the
    /// pool.
    /// </summary>
    public virtual void Remove()
    {
        CancelInvoke();
        pool.PlaceItem(this);
    }
}
