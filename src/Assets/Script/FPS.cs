/*
 * Shows frames per second every 0.1 s; timeScale divided by the scaled frame time gives the
 * real-time rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public Text textObj_fps;

   
    void Start()
    {
        InvokeRepeating("SetFpsText", 0.1f, 0.1f);
    }

    void SetFpsText()
    {
        if (textObj_fps != null)
        {
            textObj_fps.text = "FPS: " + (Time.timeScale / Time.deltaTime).ToString("f0");
        }
    }
}
