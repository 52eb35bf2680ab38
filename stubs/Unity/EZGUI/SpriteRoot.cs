// Stand-in for the EZ GUI sprite classes (SpriteRoot, SpriteBase, AutoSpriteBase, PackedSprite):
// nothing is drawn; they record colour, material, visibility, animation and frame. Written from the callers.
using UnityEngine;

public abstract class SpriteRoot : MonoBehaviour, IConsoleControl
{
    public float height;
    [SerializeField] Color color = Color.white;
    [SerializeField] Material material;
    [SerializeField] bool hidden;

    public Color Color { get { return color; } set { color = value; } }
    public virtual void Hide(bool tf) { hidden = tf; }
    public bool IsHidden() { return hidden; }
    public void SetUVs(Rect uv) { }
    public virtual void SetMaterial(Material m) { material = m; }

    public virtual string Describe() { return hidden ? "hidden" : null; }
    public virtual bool Command(string verb, string arg) { return false; }
}

public abstract class SpriteBase : SpriteRoot
{
    [SerializeField] protected bool animPaused;

    public void PauseAnim() { animPaused = true; }
}

public abstract class AutoSpriteBase : SpriteBase
{
    [SerializeField] int curAnim, curFrame;

    /// <summary>Selects an animation by index and plays it from its first frame.</summary>
    public void PlayAnim(int index) { curAnim = index; curFrame = 0; animPaused = false; }
    /// <summary>Picks a frame of the current animation (icon index).</summary>
    public void SetCurFrame(int index) { curFrame = index; }
}

/// <summary>An atlas sprite (icons, avatars, backgrounds).</summary>
public class PackedSprite : AutoSpriteBase
{
}
