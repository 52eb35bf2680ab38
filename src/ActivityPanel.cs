/*
 * Registers the panel's close button, then about once a second flashes the "target" radio button
 * while Hero reports a target reward to collect, and removes the flash otherwise.
 */
using UnityEngine;

public class ActivityPanel : MonoBehaviour {

    private static ActivityPanel instance;
    private UIRadioBtn targetBtn;
    private float elapse;
    private float CHECK_TIME = 1f;

    void Awake()
    {
        instance = this;
    }

    public static ActivityPanel Instance()
    {
        return instance;
    }

	void Start()
	{
		SpriteLink link = gameObject.GetComponent(typeof(SpriteLink)) as SpriteLink;

		UIButton closeBtn = link.GetButton("closeBtn");
		MoveManager.Instance().AddCloseBtn(closeBtn);
        targetBtn = link.GetRadioBtn("target");
	}

    void Update()
    {
        elapse += Time.deltaTime;
        if (elapse >= CHECK_TIME)
        {
            if (targetBtn)
            {
                if (Hero.Instance().CheckTargetIsCanGetReward())
                {
                    AnimAttacher.Instance().AttachAnim(targetBtn.gameObject,Consts.EffectPrefabPath + Consts.Effect_05BtnFlash);
                }
                else
                {
                    AnimAttacher.Instance().DetachAnim(targetBtn.gameObject);
                }
            }
            // Subtracting keeps the overshoot, so 1.03 becomes 0.03 and checks stay close to one
            // second apart.
            elapse = elapse - CHECK_TIME;
        }
    }
}
