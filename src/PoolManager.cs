/*
 * Keeps one persistent pool manager. On Start it pre-creates each configured pool's objects as
 * inactive children and queues them by tag. SpawnFromPool takes the object at the front of the
 * queue, moves it, puts it back at the tail and activates it. As a result, a pool cycles through
 * its objects in a fixed round and reuses the oldest one even while it is still active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour
{
    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;

    }

    public static PoolManager instance;

    /// <summary>
    /// The first instance to wake becomes instance and survives scene loads; any later copy
    /// destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this);
    }

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    private void Start()
    {
        transform.position = new Vector3(0, 0, 0);
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                obj.transform.SetParent(transform);
                objectPool.Enqueue(obj);
            }

            poolDictionary.Add(pool.tag, objectPool);
        }
    }

    /// <summary>
    /// Needs Start to have built poolDictionary first. An unknown tag logs a warning and returns
    /// null, and a pool of size 0 makes Dequeue throw.
    /// </summary>
    public GameObject SpawnFromPool(string _tag, Vector3 _position, Quaternion _rotation, int rotationMode = 0)
    {
        if (!poolDictionary.ContainsKey(_tag))
        {
            Debug.LogWarning("对象池tag给错了： " + _tag);
            return null;
        }

        GameObject objectToSpawn = poolDictionary[_tag].Dequeue();
        objectToSpawn.transform.position = _position;
        if (rotationMode == 1)
        {
            objectToSpawn.transform.rotation = objectToSpawn.transform.rotation;
        }
        else
        {
            objectToSpawn.transform.rotation = _rotation;
        }

        poolDictionary[_tag].Enqueue(objectToSpawn);
        objectToSpawn.SetActive(true);
        return objectToSpawn;
    }
}
