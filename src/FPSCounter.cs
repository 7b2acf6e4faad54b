using UnityEngine;

/// <summary>
/// Shows the average frame rate over each updateInterval in the top-left corner.
/// </summary>
public class FPSCounter : MonoBehaviour
{
	public float updateInterval=0.5f;
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
    public string format = string.Empty;

	void Start()
	{
		timeleft = updateInterval;  
	}

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Averages per-frame rates scaled by timeScale; OnGUI draws the result.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            format = System.String.Format("{0:F2} FPS", fps);
            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(30, 30, 100, 100), format.ToString(), new GUIStyle());
    }
}
