// Stand-in for the EZ GUI interfaces and delegates the game uses (IEZDragDrop, IUIObject, IUIListObject,
// EZValueChangedDelegate) and the project's own click-sound delegate (SelsarenAudioDelegate).
// Written from the callers, not from the library.
using UnityEngine;

/// <summary>Called when a control is tapped or its value changes; the control is passed in.</summary>
public delegate void EZValueChangedDelegate(IUIObject obj);

/// <summary>The project's click-sound hook: called on a tap with the control's sound (none here).</summary>
public delegate void SelsarenAudioDelegate(AudioClip clip);

/// <summary>A control that carries a user payload.</summary>
public interface IEZDragDrop
{
    object Data { get; set; }
    GameObject gameObject { get; }
}

/// <summary>Every control; the argument of every value-changed handler.</summary>
public interface IUIObject : IEZDragDrop
{
}

/// <summary>An item of a UIScrollList.</summary>
public interface IUIListObject : IUIObject
{
    int Index { get; set; }
}
