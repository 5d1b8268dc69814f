/*
 * Spawns a random prefab from Collection as a child of this object, at its x and a random height
 * in [-3, 3]. It then waits a random 3 to 4 seconds before the next one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatCollections : MonoBehaviour
{
    public float spwanTime;

    private float countTime;
    private Vector3 spwanPosition;
    private int index;

    public List<GameObject> Collection = new List<GameObject>();
    
    void Update()
    {
        SpwanCollection();
    }

    public void SpwanCollection()
    {
        countTime += Time.deltaTime;
        spwanPosition = transform.position;
        spwanPosition.y = Random.Range(-3f, 3f);
        if (countTime >= spwanTime)
        {
            // An empty list gives index 0 here, so Create would throw.
            index = Random.Range(0, Collection.Count);
            Create();
            spwanTime = Random.Range(3f, 4f);
            countTime = 0f;
            
        }
    }

    public void Create()
    {
        Instantiate(Collection[index], spwanPosition, Quaternion.identity).transform.SetParent(gameObject.transform);

    }
}
