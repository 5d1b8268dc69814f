/*
 * Spawns random Item prefabs as children of this object on a timer. The height range depends on
 * which prefab was picked, and CreateItem resets the timer to a random 2.5 to 4.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatItem : MonoBehaviour
{
    public float spwanTime;

    private float countTime;
    private Vector3 spwanPosition;
    private int index;


    public List<GameObject>  Item = new List<GameObject>();
    void Update()
    {
        SpwanItem();
    }

    public void SpwanItem()
    {
        countTime += Time.deltaTime;
        spwanPosition = transform.position;
        if (countTime >= spwanTime)
        {
            index = Random.Range(0, Item.Count);
            // Prefabs 0 to 2 use ±3.5, prefab 3 uses ±2.5 and prefab 4 uses ±2.1; any higher index
            // keeps this object's own height.
            switch (index)
            {
                case 0:
                    spwanPosition.y = Random.Range(-3.5f, 3.5f);
                    break;
                case 1:
                    spwanPosition.y = Random.Range(-3.5f, 3.5f);
                    break;
                case 2:
                    spwanPosition.y = Random.Range(-3.5f, 3.5f);
                    break;
                case 3:
                    spwanPosition.y = Random.Range(-2.5f, 2.5f);
                    break;
                case 4:
                    spwanPosition.y = Random.Range(-2.1f, 2.1f);
                    break;
            }

            CreateItem();
            // The timer is reset after spawning, so any time left over past the limit is dropped.
            countTime = 0;
        }
        
    }
    
    public void CreateItem()
    {
        Instantiate(Item[index], spwanPosition, Quaternion.identity).transform.SetParent(gameObject.transform);
        spwanTime = Random.Range(2.5f, 4.5f);

    }
}
