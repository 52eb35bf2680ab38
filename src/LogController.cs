/*
 * Scrolls queued log messages through a fixed list of SpriteText lines. Init supplies the lines
 * and a minimum interval, PushContent queues text, and each Drive call that completes the interval
 * shifts every line's text up by one and writes the oldest queued message into the last line.
 */
using UnityEngine;
using System.Collections;
public class LogController
{
    private ArrayList logSpriteTexts = new ArrayList();
    private ArrayList logContents = new ArrayList();
    private bool isInited = false;
    private float CHECK_TIME_MIN;
    private float elapse = 0;
    
    public void Init(ArrayList spriteTexts, float minCheckTime)
    {
        if (!isInited)
        {
            isInited = true;
        }
        logSpriteTexts = spriteTexts;
        CHECK_TIME_MIN = minCheckTime;
    }
    public void PushContent(string newContent)
    {
        logContents.Add(newContent);
    }


    public void Drive(float deltaTime)
    {
        if (!isInited)
            return;
        elapse += deltaTime;
        // At most one message is shown per interval, and leftover time is dropped; with a 0.5
        // interval and 0.3 second frames, a message appears every second frame.
        if (elapse >= CHECK_TIME_MIN)
        {
            elapse = 0;
            if (logContents.Count > 0)
            {
                for (int i = 0; i < logSpriteTexts.Count - 1; i++)
                {
                    if (logSpriteTexts[i] != null && logSpriteTexts[i + 1] != null)
                    {
                        LanguageManager.Instance().SetSpriteText(logSpriteTexts[i] as SpriteText, (logSpriteTexts[i + 1] as SpriteText).Text);
                    }
                }
                SpriteText spt = logSpriteTexts[logSpriteTexts.Count - 1] as SpriteText;
                LanguageManager.Instance().SetSpriteText(spt, (logContents[0] as string));
                logContents.RemoveAt(0);
            }
        }
    }
}
