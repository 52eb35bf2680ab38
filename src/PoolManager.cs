/*
 * Hands out GameObjects instantiated from Resources prefab paths and takes them back. For each
 * path it keeps a GOSet of instances currently handed out and instances waiting for reuse.
 * FetchObj records every object it returns against its path in allFetchedObjs, so
 * ReleaseObj(GameObject) can find the right GOSet from the object alone. The scroll-list helpers
 * detach items from their lists first and then release the item objects here. Fetched objects are
 * parented under one root GameObject created along with the singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolManager
{
    /// <summary>
    /// unused is taken from the front in FetchObj; used holds objects currently handed out and is
    /// what a release checks membership against.
    /// </summary>
    private class GOSet
    {
        public ArrayList unused = new ArrayList();
        public HashSet<GameObject> used = new HashSet<GameObject>();
    };

    private const int MAX_OBJ_FOR_EVERY_PREFAB = 0;
    private const int MAX_OBJ_TOTAL = 50;

    private static PoolManager instance;

    private GameObject rootObj = null;

    /// <summary>
    /// Maps a prefab path to its GOSet; an entry is created on the first fetch of a path and is
    /// never removed here.
    /// </summary>
    private Hashtable allCreatedObjs = new Hashtable();
    /// <summary>
    /// Maps each fetched GameObject to the prefab path it came from.
    /// </summary>
    private Hashtable allFetchedObjs = new Hashtable();

    /// <summary>
    /// Counter for naming new instances across all prefab paths: the first one created is named
    /// "1", the next "2". Reused objects keep their name.
    /// </summary>
    private int transId = 0;

    private PoolManager()
    {
        rootObj = new GameObject("PoolManager");
    }
    static public PoolManager Instance()
    {
        if (instance == null)
        {
            instance = new PoolManager();
        }

        return instance;
    }
    public GameObject FetchObj(string prefabPath)
    {
        bool isNew = false;
        GameObject go = null;

        GOSet goGroup = null;
        if (allCreatedObjs.Contains(prefabPath))
        {
            goGroup = (GOSet)allCreatedObjs[prefabPath];
            if (goGroup.unused.Count > 0)
            {
                go = (GameObject)goGroup.unused[0];
                goGroup.unused.RemoveAt(0);

                // A pooled entry may have been destroyed elsewhere; Unity's overloaded null check
                // catches that, and a fresh instance is made instead.
                if (go == null)
                {
                    isNew = true;
                }
            }
            else
            {
                isNew = true;
            }
        }
        else
        {
            goGroup = new GOSet();
            allCreatedObjs[prefabPath] = goGroup;

            isNew = true;
        }

        if (isNew)
        {
            go = GameObject.Instantiate(Resources.Load(prefabPath)) as GameObject;
            // On a failed load or instantiate, null is returned and neither table records an
            // object, though a new path's empty GOSet stays.
            if (go == null)
            {
                Debug.LogError("Instantiate new obj failed: " + prefabPath);
                return null;
            }

            transId++;
            go.name = string.Empty + transId;
        }

        goGroup.used.Add(go);
        allFetchedObjs[go] = prefabPath;

        // Objects come back active and parented under the pool root, so callers reparent them
        // where they are used.
        if (!go.active)
        {
            go.SetActiveRecursively(true);
        }
        go.transform.parent = rootObj.transform;

        return go;
    }

    public void ClearScrollList(UIScrollList scrollList)
    {
        if (scrollList == null)
        {
            return;
        }

        // Casting to UIScrollList2D binds the call to the 2D overload at compile time, so this
        // does not recurse into itself.
        if (scrollList is UIScrollList2D)
        {
            UIScrollList2D list = scrollList as UIScrollList2D;

            ClearScrollList(list);
            return;
        }

        // Item objects are collected before ClearList so they can still be released after the list
        // drops its items.
        ArrayList goList = new ArrayList();
        int i = 0;
        for (i = 0; i < scrollList.Count; i++)
        {
            if (scrollList.GetItem(i) != null
                && scrollList.GetItem(i).gameObject != null)
            {
                goList.Add(scrollList.GetItem(i).gameObject);
            }
        }

        scrollList.ClearList(false);

        for (i = 0; i < goList.Count; i++)
        {
            if (goList[i] != null)
            {
                PoolManager.Instance().ReleaseObj(goList[i] as GameObject);
            }
        }
    }

    public void ClearScrollList(UIScrollList2D scrollList)
    {
        if (scrollList == null)
        {
            return;
        }

        ArrayList goList = new ArrayList();
        int i = 0;
        for (i = 0; i < scrollList.Count; i++)
        {
            if (scrollList.GetItem(i) != null
                && scrollList.GetItem(i).gameObject != null)
            {
                goList.Add(scrollList.GetItem(i).gameObject);
            }
        }

        scrollList.ClearList(false);

        for (i = 0; i < goList.Count; i++)
        {
            if (goList[i] != null)
            {
                PoolManager.Instance().ReleaseObj(goList[i] as GameObject);
            }
        }
    }
    
    public void RemoveItemFromScrollList(UIScrollList scrollList, int index)
    {
        if (scrollList == null || scrollList.GetItem(index) == null)
        {
            return;
        }

        // The object is read before RemoveItem so it can still be released once the list has let
        // go of the item.
        GameObject go = scrollList.GetItem(index).gameObject;
        scrollList.RemoveItem(index, false);

        PoolManager.Instance().ReleaseObj(go);
    }

    public void RemoveItemFromScrollList(UIScrollList scrollList, IUIListObject item)
    {
        if (scrollList == null || item == null)
        {
            return;
        }

        if (scrollList is UIScrollList2D)
        {
            UIScrollList2D list = scrollList as UIScrollList2D;
            list.RemoveItem(item, false);
        }
        else
        {
            scrollList.RemoveItem(item, false);
        }

        PoolManager.Instance().ReleaseObj(item.gameObject);
    }

    public void ReleaseObj(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        // Only objects handed out by FetchObj can be released; anything else is logged and left
        // untouched.
        if (allFetchedObjs.Contains(obj))
        {
            string prefabPath = (string)allFetchedObjs[obj];
            ReleaseObj(prefabPath, obj);
        }
        else
        {
            Debug.LogError("ReleaseObj failed! Obj: " + obj + " doesnt has its prefabPath.");
            return;
        }
    }

    /// <summary>
    /// Counts waiting objects only, summed over every prefab path; objects currently handed out are
    /// not included.
    /// </summary>
    private int TotalCount()
    {
        int total = 0;
        foreach (GOSet group in allCreatedObjs.Values)
        {
            total += group.unused.Count;
        }

        return total;
    }
    private void ReleaseObj(string prefabPath, GameObject obj)
    {
        if (allCreatedObjs.Contains(prefabPath))
        {
            GOSet group = allCreatedObjs[prefabPath] as GOSet;
            // An object not in its path's used set, such as one already released but still alive,
            // is logged and left alone.
            if (group.used.Contains(obj))
            {
                group.used.Remove(obj);

                if (group.used.Count < 0 && TotalCount() < MAX_OBJ_TOTAL)
                {
                    group.unused.Add(obj);
                    obj.transform.parent = rootObj.transform;
                    if (obj.active)
                    {
                        obj.SetActiveRecursively(false);
                    }
                }
                else
                {
                    GameObject.Destroy(obj);
                }
            }
            else
            {
                Debug.LogError("ReleaseObj failed! PrefabPath: " + prefabPath + " has its pool. But doesnt contains " + obj + " in its used set.");
                return;
            }
        }
        else
        {
            Debug.LogError("ReleaseObj failed! PrefabPath: " + prefabPath + " doesnt have its pool. Returning: " + obj);
            return;
        }
    }
}
