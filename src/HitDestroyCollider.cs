/*
 * Spawns a full-screen button prefab as a child of this object and wires its click to
 * OnButtonClicked, so a tap anywhere on it destroys this object along with the button.
 */
using UnityEngine;

public class HitDestroyCollider : MonoBehaviour {
    private GameObject fullScreenBtn;
	// Use this for initialization
	void Start () {
        fullScreenBtn = Instantiate(Resources.Load(Consts.ResPrefabPath + Consts.Res_47FullScreenBtn)) as GameObject;
        
        fullScreenBtn.transform.parent = this.transform;
        
        fullScreenBtn.transform.localPosition = new Vector3(0, 0, 10);
        fullScreenBtn.transform.localScale = Vector3.one;

        UIButton btn = fullScreenBtn.GetComponent<UIButton>();
        // UIButton invokes the handler by name, so renaming OnButtonClicked breaks the click.
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "OnButtonClicked";
        btn.SetSelsarenAudioDelegate(null);
	}
	
    void OnButtonClicked()
    {
        Destroy(this.gameObject);
    }
}
