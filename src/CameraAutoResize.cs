/*
 * Once, in Awake, picks the camera's orthographic size and viewport rect from the screen's aspect
 * ratio.
 */
using UnityEngine;

public class CameraAutoResize : MonoBehaviour {

    void Awake()
    {
        Camera thisCamera = gameObject.GetComponent<Camera>();
   
        float ratio = ((float)Screen.width/(float)Screen.height);  
        // Rounding to two decimals makes exact matches possible: 1024x768 gives 1.3333, which
        // becomes 1.33.
        float temp2 = Mathf.Round(ratio * 100) / 100;
		//For 0.75
        if (temp2.Equals(1.33f))
        {
            thisCamera.orthographicSize = 342;
            // For 1024x768, temp is 1.125, so the viewport height is 0.889, centred: a 3:2
            // letterbox.
            float temp = Screen.height * 1.5f / Screen.width;            
            thisCamera.rect = new Rect(0, (1 - 1 / temp) / 2, 1, 1 / temp);
        }
        	else if (temp2.Equals(1.5f)) 
		{//For 2/3
			thisCamera.orthographicSize = 340;
		}
		else
		{//For 0.5625
			thisCamera.orthographicSize = 340;
            float temp = Screen.height * 1.5f / Screen.width;            
            thisCamera.rect = new Rect((1 - temp) / 2, 0, temp, 1);
		}
    }
	void Start ()
    {  

	}
}
