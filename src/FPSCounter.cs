/*
 * Counts frames per second in half-second windows and writes the result to a UI text, pausing
 * while the application lacks focus. Awake opens the first window and publishes the instance
 * through a static property. FPSData is a plain holder with no behaviour here.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSData
{
    public int FPS;
    public float BallSize;

    public FPSData()
    {
    }
}

public class FPSCounter : MonoBehaviour
{
    public static FPSCounter Instance { get; private set; }

    [SerializeField] private Text m_Text;

    private const float fpsMeasurePeriod = 0.5f;
    private int m_FpsAccumulator = 0;
    private float m_FpsNextPeriod = 0;

    private int m_CurrentFps;
    private const string display = "{0} FPS";

    private bool b_IsFocus = true;


    private void Awake()
    {
        Instance = this;
        m_FpsAccumulator = 0;
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
    }

    void Update()
    {
        if (b_IsFocus == false)
            return;

        m_FpsAccumulator++;

        // 是否此次之间已到
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // Frames counted in the window divided by its length: 30 frames in 0.5 s gives 60 FPS.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            // The deadline advances by one period from the old deadline, not from the current
            // time.
            m_FpsNextPeriod += fpsMeasurePeriod;
            m_Text.text = string.Format(display, m_CurrentFps);
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            // Regaining focus restarts the window, so the time spent unfocused is not averaged in.
            m_FpsAccumulator = 0;
            m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
        }
        b_IsFocus = focus;
    }
}
