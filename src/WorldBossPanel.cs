/*
 * Keeps a static handle to the latest awakened panel and, on Start, registers its closeBtn button
 * with MoveManager as a close button.
 */
using UnityEngine;
public class WorldBossPanel : MonoBehaviour
{
    private static WorldBossPanel instance;
    public WorldBossPanel()
    {
    }
    public static WorldBossPanel Instance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        SpriteLink link = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

        UIButton button = link.GetButton("closeBtn");
        MoveManager.Instance().AddCloseBtn(button);
    }
}
