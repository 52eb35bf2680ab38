/*
 * Holds one font's id, text asset, materials and size table.
 */
using System.Collections;
using UnityEngine;

public class FontSetting {
    public int id;
    public TextAsset asset;
    public Material[] materials;
    public Hashtable size = new Hashtable();
}
