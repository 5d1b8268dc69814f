/*
 * Spawns spike prefabs as children of this object on a timer, placing each at a fixed height at
 * the bottom or top edge according to its list index. It then picks a random delay of 2 to 4
 * seconds before the next spawn.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatSpikes : MonoBehaviour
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
            if (Player.ry == 1f)
            {
                index = Random.Range(0, 1);
            }
            else if(Player.ry == -1f)
            {
                index = Random.Range(2, 3);
            }
            index = Random.Range(0, Item.Count);
            // The int Random.Range excludes its upper bound, so with four prefabs index runs from
            // 0 to 3: 0 and 1 go at y -4.4, and 2 and 3 at 4.4.
            switch (index)
            {
                case 0:
                    spwanPosition.y = -4.4f;
                    break;
                case 1:
                    spwanPosition.y = -4.4f;
                    break;
                case 2:
                    spwanPosition.y = 4.4f;
                    break;
                case 3:
                    spwanPosition.y = 4.4f;
                    break;
            }

            CreateItem();
            countTime = 0;
        }
        
    }
    
    public void CreateItem()
    {
        Instantiate(Item[index], spwanPosition, Quaternion.identity).transform.SetParent(gameObject.transform);
        spwanTime = Random.Range(2f, 4f);

    }
}
