/*
 * Runs the score, game speed and end or pause screens of a play scene, keeping values in the
 * static data class so they outlive scene reloads. Each physics step adds to the score, raises the
 * time scale at each hundred points and updates the best score. Player calls PlayerDead through
 * the static instance. PlayAgain, Back, PauseGame and continueGame reset, leave, freeze or resume
 * the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    
    
    public Text score;
    public Text highestscore;
    public Text Speed;
    public Text FanScore;
    public Text dia;
    public Text coin;
    public  GameObject endPanel;
    public GameObject StopPanel;
    public static GameManager instance;


    private int scorecount;

    

    /// <summary>
    /// Gravity, the flip state and the speed are reset before the duplicate check, so they run for
    /// every instance.
    /// </summary>
    void Awake()
    {
        Physics2D.gravity = new Vector2(0,-10);
        Player.ry = 1f;
        StartSpeed();
        
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        highestscore.text = "最高：" + data.highestscore.ToString("0");
        Speed.text = "游戏速度:"+ data.GameSpeed.ToString()+"倍";

 

    }

    void FixedUpdate()
    {

        renew();
    }

    public void renew()
    {
        newSpeed();
        // In FixedUpdate, deltaTime is the fixed step, so with the default 0.02 s the score gains
        // 0.2 per step, or 10 per second of game time; a higher time scale makes it climb faster
        // in real time.
        data.score += Time.deltaTime*10;

        scorecount= (int)data.score;

        score.text = "得分："+scorecount.ToString("0");
        ScoreUp();
    }
    
  

    private void ScoreUp()
    {
        if ( data.highestscore <= scorecount)
        {
            data.highestscore = scorecount;
            highestscore.text = "最高：" +  data.highestscore.ToString("0");
        }
    }

    private void newSpeed()
    {
        // Cases match exact values, and scorecount stays on one integer for several steps, so a
        // case can run repeatedly; it only sets the same speed again.
        switch (scorecount)
        {
            case 100:
                data.GameSpeed = 1.1f;
                Time.timeScale = data.GameSpeed;
                Speed.text = "游戏速度：" + data.GameSpeed.ToString() + "倍";
                break;
            case 200:
                data.GameSpeed = 1.2f;
                ReGameSpeed();
                
                break;
            case 300:
                data.GameSpeed = 1.3f;
                ReGameSpeed();
                break;
            case 400:
                data.GameSpeed = 1.4f;
                ReGameSpeed();
                break;
            case 500:
                data.GameSpeed = 1.5f;
                ReGameSpeed();
                break;
            case 600:
                data.GameSpeed = 1.6f;
                ReGameSpeed();
                break;
            case 700:
                data.GameSpeed = 1.7f;
                ReGameSpeed();
                break;
            case 800:
                data.GameSpeed = 1.8f;
                ReGameSpeed();
                break;
            case 900:
                data.GameSpeed = 1.9f;
                ReGameSpeed();
                break;
            case 1000:
                data.GameSpeed = 2f;
                ReGameSpeed();
                break;
        }
    }

    private void ReGameSpeed()
    {
        Time.timeScale = data.GameSpeed;
        Speed.text = "游戏速度：" + data.GameSpeed.ToString() + "倍";
        
    }

    private void StartSpeed()
    {
        data.GameSpeed = 1f;
        ReGameSpeed();
        data.diaCount = 0;
        data.coinCount = 0;
    }

     public void PlayAgain()
    {
        ScoreUp();
        data.score = 0;
        data.time = 0;
        // PlayerDead froze time, so StartSpeed resetting timeScale to 1 is what lets the reloaded
        // scene run.
        StartSpeed();
        data.GameOver = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void PlayerDead()
    {
        endPanel.SetActive(true);
        FanScore.text = "得分：" + scorecount.ToString("0");
        dia.text = data.diaCount.ToString("0");
        coin.text = data.coinCount.ToString("0");

    }

    public void Back()
    {
        if(data.highestscore <= scorecount)
        {
            data.highestscore = scorecount;
        }
        data.score = 0;
        data.time = 0;
        StartSpeed();
        // Loads the scene before this one in the build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex-1);
        
    }


    public void PauseGame()
    {
        
        // A zero time scale stops FixedUpdate, so scoring, scrolling and physics halt until
        // continueGame restores data.GameSpeed.
        Time.timeScale = 0f;
        StopPanel.SetActive(true);
    }

    public void continueGame()
    {
        StopPanel.SetActive(false);
        ReGameSpeed();

    }
    
    
}
