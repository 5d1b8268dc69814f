/*
 * Each physics step sets a leftward velocity of speed, keeping the vertical velocity so gravity
 * still acts, and destroys the object once it passes x -15.
 */
using UnityEngine;

public class MoveItem : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    

    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
    }

    void FixedUpdate()
    {
        rb.velocity = new Vector2(-speed, rb.velocity.y);
        if (transform.position.x < -15f)
        {
            Destroy(gameObject);
        }
    }
}
