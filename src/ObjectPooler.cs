/*
 * Keeps a reusable set of copies of one prefab, created inactive under this object at Start.
 * GetPooledObject returns the first copy that is inactive in the hierarchy, and adds a new copy to
 * the list when none is free.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public List<GameObject> pooledObjects { get; private set; }
    public GameObject pooledObject;
    public int pooledAmount;

    private void Start()
    {
        pooledObjects = new List<GameObject>();
        for(int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.transform.SetParent(gameObject.transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        foreach (GameObject obj in pooledObjects)
        {
            if (!obj.activeInHierarchy)
            {
                return obj;
            }
        }
        // Copies made here are not parented under the pooler, unlike those made at Start.
        GameObject newObj = Instantiate(pooledObject);
        newObj.SetActive(false);
        pooledObjects.Add(newObj);
        return newObj;
    }
}
