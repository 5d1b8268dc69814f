using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{
    void Start()
    {
        Physics2D.gravity = new Vector2(0, -10);
    }

    public void Go()
    {

        // A death leaves timeScale at zero, and it persists across scene loads.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        

    }

    public void Quit()
    {
        Application.Quit();
    }
}
