using UnityEngine;

/// <summary>
/// The callback of ImageManager.GetMaterial: the loaded material and the caller's object.
/// </summary>
public delegate void MaterialLoadedDelegate(Material material, object obj);
