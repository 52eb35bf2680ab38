using System.Collections;
using UnityEngine;

/// <summary>
/// Blocks input behind the loading view (Prefab/05Animation/13Loading) with an optional loading
/// text. Block ends by itself after BLOCK_TIME; BlockForever lasts until Unblock or CloseBlock.
/// It also throttles requests: INetManager reports every send (BlockNetData) and every received
/// message (OnNetDataRecv). A request sent again while the same request still waits for its reply
/// (sent less than NET_BLOCK_TIME ago) blocks input until that reply (request id + 1) arrives.
/// </summary>
public class BlockManager : MonoBehaviour
{
    private const float BLOCK_TIME = 15f;
    private const float NET_BLOCK_TIME = 3f;

    private static BlockManager instance = null;

    private GameObject loadingObj = null;
    private SpriteText loadingText = null;
    private bool isBlocked = false;
    private bool isForever = false;
    private float blockLeftTime = 0;

    /* request id -> time it was sent, while its reply is awaited */
    private Hashtable netSendTimes = new Hashtable();
    private int netBlockMsgId = -1;

    /// <summary>
    /// The scene's BlockManager, or a new one kept across level loads.
    /// </summary>
    public static BlockManager Instance()
    {
        if (instance == null)
        {
            new GameObject("BlockManager").AddComponent<BlockManager>();
        }
        return instance;
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public bool IsBlocked
    {
        get { return isBlocked; }
    }

    void Update()
    {
        if (!isBlocked || isForever)
        {
            return;
        }
        blockLeftTime -= Time.deltaTime;
        if (blockLeftTime <= 0)
        {
            Unblock();
        }
    }

    public void Block()
    {
        ShowLoading();
        blockLeftTime = BLOCK_TIME;
    }

    public void BlockForever()
    {
        ShowLoading();
        isForever = true;
    }

    public void Unblock()
    {
        isBlocked = false;
        isForever = false;
        netBlockMsgId = -1;
        if (loadingObj != null)
        {
            loadingObj.SetActiveRecursively(false);
        }
        SetLoadingText(string.Empty);
    }

    /// <summary>
    /// Unblock, and forget the requests waiting for replies.
    /// </summary>
    public void CloseBlock()
    {
        Unblock();
        netSendTimes.Clear();
    }

    public void SetLoadingText(string stringId)
    {
        if (loadingText != null)
        {
            LanguageManager.Instance().SetSpriteTextWithStringId(loadingText, stringId);
        }
    }

    public void BlockNetData(EN_CliProto_MessageId msgId)
    {
        int id = (int)msgId;
        if (netSendTimes.Contains(id) && Time.time - (float)netSendTimes[id] < NET_BLOCK_TIME)
        {
            Block();
            netBlockMsgId = id;
        }
        netSendTimes[id] = Time.time;
    }

    public void OnNetDataRecv(EN_CliProto_MessageId msgId)
    {
        int requestId = (int)msgId - 1;
        netSendTimes.Remove(requestId);
        if (requestId == netBlockMsgId)
        {
            Unblock();
        }
    }

    private void ShowLoading()
    {
        isBlocked = true;
        if (loadingObj == null)
        {
            GameObject prefab = Resources.Load(Consts.AnimPrefabPath + Consts.Anim_13Loading) as GameObject;
            if (prefab == null)
            {
                return;
            }
            loadingObj = Instantiate(prefab) as GameObject;
            loadingObj.transform.parent = transform;
            loadingObj.transform.localPosition = new Vector3(0, 0, Consts.BLOCK_MANAGER_LAYER);
            SpriteLink link = loadingObj.GetComponent<SpriteLink>();
            if (link != null)
            {
                loadingText = link.GetSpriteText("loadingText");
            }
        }
        loadingObj.SetActiveRecursively(true);
    }
}
