/*
 * Shows the frame rate in a label, averaged over each update interval of real time.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
public class FPSCounter : MonoBehaviour
{
    public UILabel label;
    public float updateInterval = 0.5f;

    private double lastInterval;
    private int frames = 0;
    private float fps;

    // Use this for initialization
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ++frames;
        // realtimeSinceStartup ignores time scale, so the rate stays accurate while the game is
        // paused or slowed.
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 30 frames counted over 0.5 s gives 60, shown as "60.00".
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
            label.text = fps.ToString("f2");
        }
    }
}
