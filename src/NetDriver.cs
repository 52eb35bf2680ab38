/*
 * Keeps a persistent object that pumps CSocket.Run about every 0.05 seconds from Update, and
 * echoes each Unity log message as an error with its stack trace.
 */
using UnityEngine;

public class NetDriver : MonoBehaviour {

    private float m_fElapes = 0.0f;
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.transform.gameObject);
		
		Application.RegisterLogCallback(HandleLog);
	}
	
	void HandleLog(string logString,string stackTrace,LogType type)
	{
	    Debug.LogError("logString: " + logString
	                     +"\nstackTrace: " + stackTrace);
	}
	
	
	// Update is called once per frame
	void Update () {

        
        m_fElapes += Time.deltaTime;

        // Resetting to zero instead of subtracting drops the time past 0.05 s, so at 60 fps Run
        // fires about every third or fourth frame.
        if (m_fElapes > 0.05f)
        {
            CSocket.Instance().Run();
            m_fElapes = 0.0f;
        }
	}
}
