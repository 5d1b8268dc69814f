/*
 * Flips gravity on a tap or Jump press, and handles hits with deadly objects and pickups. Update
 * only records the press in IsAnti; the next FixedUpdate flips gravity and the sprite's vertical
 * scale, then clears the flag. The static ry, 1 for down and -1 for up, is shared with GameManager
 * and CreatSpikes.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static float ry = 1f;
    private Rigidbody2D rb;

    private Collider2D coll;
    public bool IsAnti=false;
    public AudioSource coin;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
       
    }

    
    void Update()
    {
        Press();

    }

    private void FixedUpdate()
    {
        Antigravity();
    }

    private void Press()
    {
        // Only a single-finger touch in its first phase counts, so a held finger flips gravity
        // only once.
        if (Input.touchCount==1&&Input.touches[0].phase == TouchPhase.Began)
        {
            IsAnti = true;
        }
        if (Input.GetButtonDown("Jump"))
        {
            IsAnti = true;
        }
        
    }

    private void Antigravity()
    {
        if (IsAnti)
        {
            if (ry == 1f)
            {
                ry = -1f;
                Physics2D.gravity = new Vector2(0,10);//反重力方向
            }
            else if (ry == -1f)
            {
                ry = 1f;
                Physics2D.gravity = new Vector2(0,-10);//重力方向

            }
            transform.localScale = new Vector3(1f, ry , 1f);//调整角色上下差位置
            IsAnti = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Deadline"))
        {
            // Freezing time stops the game before the end panel is shown.
            Time.timeScale = 0;
            GameManager.instance.PlayerDead();
            

        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            data.coinCount++;
            coin.Play();
            Destroy(other.gameObject);

        }
        if (other.gameObject.CompareTag("Dia"))
        {
            data.diaCount++;
            coin.Play();
            Destroy(other.gameObject);

        }
        
    }
}
