/*
 * Creates the simple login screen from its prefab when the scene starts.
 */
using UnityEngine;

public class LoginLoader : MonoBehaviour
{
    void Start()
    {
        Instantiate(Resources.Load(Consts.LoginPrefabPath + Consts.LG_02Login_Simple));
    }
}
