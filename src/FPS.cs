/*
 * Shows an averaged frame rate in this object's Text: each frame adds timeScale divided by
 * deltaTime, and every updateInterval seconds it prints sum over frame count with two decimals and
 * starts over.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    float accum;
    int frames;
    float timeleft;
    [HideInInspector]
    public float FRate;
    Text fps;

    void Start()
    {
        fps = GetComponent<Text>();
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        frames++;
        if (timeleft <= 0.0)
        {
            FRate = accum / frames;
            fps.text = "FPS: " + FRate.ToString("f2");
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
    }
}
