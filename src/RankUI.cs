/*
 * Rank panel that resets its scroll view each time it is enabled and, after the first visit,
 * requests the ranking through RankManager. OnGetGameRank then rebuilds one row per entry from a
 * Resources prefab under the grid, and fills in the player's rank, score and the remaining time.
 * The first Start sets the firstOpenRank pref and opens the nickname panel instead; that panel's
 * UpdateName(true) reopens this one and sends it GetGameRank. Escape and the close button act only
 * while the UI state is RANK; closing returns to the account panel when that was the previous
 * state.
 */
using UnityEngine;

public class RankUI : MonoBehaviour
{
    public const string Name = "UIRankPanel";

    public UIGrid grid;

    public UILabel timeLabel;
    public UILabel scoreLabel;
    public UILabel rankLabel;
    public Transform DragPanel;


    private int count = 0;


    //加载显示多少个排名

    AldeniaUserInfo[] infos;

    public int curColumnId = 0;//当前排名方式
    int preColumnId;
	public GameObject rewardBtn;

    RankManager rankManager;

    GameObject[] rankItemList;
    private Vector4 clipR;

    private float iconheight = 85;

    void Awake()
    {

        // Captured once so every OnEnable can restore the original clip range.
        clipR = DragPanel.gameObject.GetComponent<UIPanel>().clipRange;
    }

    // Use this for initialization
    void OnEnable()
    {
		rewardBtn.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
		
        rankManager = RankManager.instance;

        // Position, clip range and spring target are reset together so the list reopens at the top
        // and the spring does not pull it back to an old offset.
        DragPanel.transform.localPosition = Vector3.zero;
        DragPanel.transform.GetComponent<UIPanel>().clipRange = clipR;
        DragPanel.GetComponent<SpringPanel>().target = Vector3.zero;

        // OnEnable runs before Start, so on the very first visit the pref is still 0 and no
        // request is made here.
        if(PlayerPrefs.GetInt("firstOpenRank",0) != 0)
        {
            GetGameRank();
        }


    }

    // Update is called once per frame
    void Update()
    {


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The rank state is treated as this panel being the current one; OnClose checks the same
            // value.
            if (LTUIInterface.instance.getState() == LTUIInterface.UI_STATE.RANK)
            {
                OnClose();
            }
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("firstOpenRank",0) == 0)
        {
            PlayerPrefs.SetInt("firstOpenRank", 1);
            LTUIManager.instance.ShowPanel(UpdateNicknameUI.Name, 1210);
        }
    }


    public void GetGameRank()
    {
        Debug.Log("GetGameRank");

        rankManager.GetGameRank(OnGetGameRank);
    }

    void OnGetGameRank()
    {
        // Rows from an earlier fetch are destroyed first so repeated fetches do not stack rows.
        DestroyRankItem();

        infos = rankManager.rankUsersInfo;

        Debug.Log("infos_length:" + (infos != null ? infos.Length : 0));

        if (infos != null)
        {
        GameObject gObject = Resources.Load("UI/RankListItem", typeof(GameObject)) as GameObject;

        rankItemList = new GameObject[infos.Length];

        for (int i = 0; i < infos.Length; i++)
        {
            AldeniaUserInfo info = infos[i];

            GameObject item = Instantiate(gObject) as GameObject;
            
            rankItemList[i] = item;
			item.name = "item" + i;
            item.SetActive(true);

            // Parented before scaling and positioning so those values are relative to the grid.
            item.transform.parent = grid.transform;

            item.transform.localScale = Vector3.one;
            
            // Ranks 1 to 3 swap the number label for a gold, silver or bronze sprite; other ranks
            // keep the prefab's default visibility.
            if (info.rank == 1)
            {
                item.transform.FindChild("all/rank1").gameObject.SetActive(true);
                item.transform.FindChild("all/Label").gameObject.SetActive(false);
                item.transform.FindChild("all/rank1").GetComponent<UISprite>().spriteName = "gold";
			} else if (info.rank == 2){
                item.transform.FindChild("all/rank1").gameObject.SetActive(true);
                item.transform.FindChild("all/Label").gameObject.SetActive(false);
                item.transform.FindChild("all/rank1").GetComponent<UISprite>().spriteName = "silver";
			}else if (info.rank == 3)
            {
                item.transform.FindChild("all/rank1").gameObject.SetActive(true);
                item.transform.FindChild("all/Label").gameObject.SetActive(false);
                item.transform.FindChild("all/rank1").GetComponent<UISprite>().spriteName = "bronze";
			}


            
                item.transform.FindChild("all/Label").GetComponent<UILabel>().text = info.rank + ".";
                item.transform.FindChild("all/score").GetComponent<UILabel>().text = info.score + string.Empty;
                item.transform.FindChild("all/name").GetComponent<UILabel>().text = info.nickName + string.Empty;

                Debug.Log("infos_info.rank:" + info.rank);
                Debug.Log("infos_info.score:" + info.score);
                Debug.Log("infos_info.nickName:" + info.nickName);

                // The last row hides the first two children of its background, which every other
                // row shows.
                if(i == infos.Length-1)
                {
                    item.transform.FindChild("background").GetChild(0).gameObject.SetActive(false);
                    item.transform.FindChild("background").GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    item.transform.FindChild("background").GetChild(0).gameObject.SetActive(true);
                    item.transform.FindChild("background").GetChild(1).gameObject.SetActive(true);
                }

            
            item.transform.localPosition = Vector3.zero;

            count++;
        }
        }
        // The grid lays out its new children now, and toggling the drag panel off and on re-runs
        // its enable handling with them in place.
        grid.repositionNow = true;
        grid.Reposition();
        DragPanel.gameObject.SetActive(false);
        DragPanel.gameObject.SetActive(true);

       
        // For six or fewer rows the view stops dragging when the content fits; above six it always
        // drags.
        if (infos == null || infos.Length <= 6)
        {
            DragPanel.GetComponent<UIScrollView>().disableDragIfFits = true;
        }
        else
        {
            DragPanel.GetComponent<UIScrollView>().disableDragIfFits = false;
        }

        timeLabel.text = rankManager.overTime;
        // GetGameRank always creates mUserInfo, so after a fetch this branch is taken even when
        // the reply had no myrank entry.
        if (rankManager.mUserInfo != null)
        {
            rankLabel.text = rankManager.mUserInfo.rank + string.Empty;
            scoreLabel.text = rankManager.mUserInfo.score + string.Empty;
        }
        else
        {
            rankLabel.text = string.Empty;
            scoreLabel.text = string.Empty;
        }
    }

    public void DestroyRankItem()
    {
        // The array is nulled after clearing, so a second call does nothing.
        if (rankItemList != null)
        {
            for (int i = 0; i < rankItemList.Length; i++)
            {
                Destroy(rankItemList[i]);
            }
            rankItemList = null;
        }
    }

    //关闭该面板
    public void OnClose()
    {
        if (LTUIInterface.instance.getState() != LTUIInterface.UI_STATE.RANK) return;

		MusicManager.self.playButtonClick();
	   
      DestroyRankItem();
	   
       LTUIManager.instance.HidePanel(Name, false);

        // The account panel is reopened only when the panel was entered from the account state.
        if (LTUIInterface.instance.getPreState() != LTUIInterface.UI_STATE.GAMEACCOUNT) return;
	   //This is the entry of gameaccountpanel
      LTUIManager.instance.ShowPanel("GameAccountPanel", 0);
    }

    public void GetReward()
    {
        Debug.Log("Get Reward");
        MusicManager.self.playButtonClick();
        // Opens the SDK view with the dailyRank key, as ToyExchangeUI does with exchange.
        AldeniaManager.instance.aldeniaSDK.openOldRank("","dailyRank");
    }
}
