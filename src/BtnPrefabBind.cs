/*
 * Hooks buttons on this object's SpriteLink up to MoveManager: each inspector entry names a button
 * and a prefab, and its type picks whether AddOpenBtn or AddSwitchBtn registers them. Refresh runs
 * once from Start and can be called again.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class ButtonNameToPrefab
{
    public string btnName;
    public ENMoveControlButtonType type;
    public GameObject prefab;
}

public class BtnPrefabBind : MonoBehaviour
{
    public ButtonNameToPrefab[] btnToPrefab;
    void Start()
    {
        Refresh();
    }
    public void Refresh()
    {
        SpriteLink link = gameObject.GetComponent<SpriteLink>();
        foreach (var item in btnToPrefab)
        {
            var btn = link.GetButton(item.btnName);
            if (null == btn)
            {
                Debug.LogWarning("Button not found: " + item.btnName);
                continue;
            }
            // An entry with a missing button or prefab only logs a warning and the loop moves on.
            // A type that matches neither case is skipped without a message.
            if (item.prefab == null)
            {
                Debug.LogWarning("Prefab not set on button: " + item.btnName);
                continue;
            }
            switch (item.type)
            {
                case ENMoveControlButtonType.MoveBtn_Open:
                    MoveManager.Instance().AddOpenBtn(btn, item.prefab);
                    break;
                case ENMoveControlButtonType.MoveBtn_Switch:
                    MoveManager.Instance().AddSwitchBtn(btn, item.prefab);
                    break;
            }
        }
    }
}
