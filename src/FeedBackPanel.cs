/*
 * Panel singleton that moves itself to z -400 on wake and hands its close button to MoveManager in
 * Start.
 */
using UnityEngine;

public class FeedBackPanel : MonoBehaviour
{
    private SpriteLink spriteLink;

    void Awake()
    {
        instance = this;

        transform.localPosition = new Vector3(0f, 0f, -400f);
    }

	void Start ()
    {
        spriteLink = gameObject.GetComponent<SpriteLink>();

        // Close btn
        UIButton closeBtn = spriteLink.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(closeBtn);
	}

    /// <summary>
    /// Returns the last panel to wake, or null before any has.
    /// </summary>
    private static FeedBackPanel instance = null;
    public static FeedBackPanel Instance()
    {
        return instance;
    }
}
