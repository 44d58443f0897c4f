/*
 * Drives the main menu: hero carousel, role animations and particles, the buttons that open other
 * panels, and audio. Awake reads platform flags to show or hide buttons, and Start sets the music
 * icon and starts the menu audio. Each time the menu is enabled, a delayed coroutine sets up the
 * role models once, and Update replays the selected hero's special action about every ten seconds
 * while the UI is in its END state. onSelectHero keeps heroId, LTUIInterface's hero id, the
 * visible role and the labels in step; onPlay and onClickActionB read that id back.
 */
using UnityEngine;
using System.Collections;

public class UIMainMenu : MonoBehaviour
{
	[HideInInspector]
	public int heroId;

	public GameObject activityCenter;

	public GameObject[] RolesAni;

	Animation animation;

	bool toSetting = false;

	public GameObject MoreGame;

    public GameObject KF;

    public GameObject baidubtn;	

    public Transform roles;

    public UILabel heroName;

    public GameObject[] herotext;

    public UISprite[] heroselected;

    public UISprite[] herolife;

    public GameObject tweenBoard;

    public GameObject settingObj;

    public ParticleSystem[] ROLES_Particle;

    public GameObject collider;

    /// <summary>
    /// Shared flag, set true on Awake and OnEnable and false by handlers that leave the menu for
    /// another panel or screen.
    /// </summary>
    static public bool MainMenuState = true;

    Vector2 pre_point;

    Bounds bounds;

    bool isStart = true;

	void Awake()
    {
        MainMenuState = true;
        LTUIInterface.instance.IsMute = PaymentManager.instance.paymentSdk.isMusic();

		heroId = 0;

        bounds = collider.transform.collider.bounds;

		// The more-games and customer-service buttons appear only when the payment SDK reports
		// these features.
		if (PaymentManager.instance.paymentSdk.haveMoreGame())
		{
			MoreGame.SetActive(true);
		}
		else
		{
			MoreGame.SetActive(false);
		} 

        if (!PaymentManager.instance.isSP())
        {
            KF.SetActive(true);
        }
        else 
        {
            KF.SetActive(false);
        
        }

        baidubtn.SetActive(false); 
    }

    void Start()
    {
        // IsMute true selects "main_music"; onClickMusic uses the same mapping, so both keep the
        // icon consistent.
        UISprite bg = transform.FindChild("topleft/btns/setting/musicbtn/Background").GetComponent<UISprite>();
        bg.spriteName = LTUIInterface.instance.IsMute ? "main_music" : "main_unmusic";

        MusicManager.self.PlayWelcomeToDota();
        UILoopMusicManager.self.PlayUIBackMusic();
        if (UIAdvertisement.instance != null)
        {
            LTUIManager.instance.ShowPanel(UIAdvertisement.UIAdsName);
        }
    }

    void OnEnable()
    {
        MainMenuState = true;
        // isStart makes the delayed animation setup run until it has run once; createheroAni
        // clears it when it plays the initial idle action.
        if (isStart)
        {
            // Cancels any earlier pending setup, so enabling the menu again within 0.3 s does not
            // queue a second run.
            StopAllCoroutines();
            StartCoroutine("doCreateHeroAni");
        }
    }
    
    IEnumerator doCreateHeroAni()
    {
        yield return new WaitForSeconds(0.3f);
        createheroAni();
    }
    
    void Update()
	{
        if (animation != null && LTUIInterface.instance != null)
        {
            // The role animation is frozen unless the UI is in its END state.
            if (LTUIInterface.instance.getState() != LTUIInterface.UI_STATE.END)
            {
                animation.enabled = false;
            }
            else
            {
                animation.enabled = true;
                // True only on the frame where real time crosses a multiple of ten seconds. For
                // example, the previous frame at 19.98 gives 9.98 > 9 and this one at 20.01 gives
                // 0.01 < 1, so the special action plays once near 20 s.
                if (Time.realtimeSinceStartup % 10f < 1f && (Time.realtimeSinceStartup - Time.deltaTime) % 10f > 9f)
                {
                    if (animation != null && !animation.IsPlaying(UIconfig.actionName[1]))
                    {
                        PlayAnimOneMore();
                    }
                }
            }
        }

		if (Input.GetKeyDown(KeyCode.Escape) && LTUIInterface.instance.getState() == LTUIInterface.UI_STATE.END)
		{
			onClose ();
		}
	}
	
	public void FlushAll()
	{
        int level = LTUIInterface.instance.getHeroLevel(heroId);
        int starPoint = 4;

        heroName.text = UIconfig.HeroUpdate_name[heroId] ;

        // The first heroStars[heroId] slots get the filled sprite and the rest, up to index 4, get
        // the empty one, so herolife needs at least five entries.
        for (int m = 0; m < UIconfig.heroStars[heroId]; m++)
        {
            herolife[m].spriteName = "smallstart";
        }
        for (int m = UIconfig.heroStars[heroId]; m <= starPoint; m++)
        {
            herolife[m].spriteName = "smallxiaoxinxin";
        }
	} 

    public GameObject[] GetAnim(){ return RolesAni; }

	private void createheroAni()
	{
		// Runs once: it takes role 0's Animation and leaves only role 0 active, matching heroId =
		// 0 from Awake.
		if(animation == null)
		{
            Debug.Log("PlayRoleAni.");
			animation = RolesAni[0].animation;

            RolesAni[0].SetActive(false);
            RolesAni[0].SetActive(true);
            for (int i = 1; i < UIconfig.RoleMax; i++)
            {
                RolesAni[i].SetActive(false);
            }
		}

        // Plays the idle action on the first setup only and clears isStart, so later OnEnable
        // calls skip the coroutine.
        if (isStart)
        {
            isStart = false;
            animation.Play(UIconfig.actionName[0]);
        }
	}

	private int selectID = 0;
    private int heroMusicID = 0;

    public void onSelectHero(GameObject obj,int delta) 
	{
		int old = heroId;
		// selectID accumulates every press and is wrapped only when negative. With RoleMax 3,
		// starting at 0, a left press gives -1, which becomes 2. Right presses from 2 give 3, 4…
		// and the modulo maps them to 0, 1.
		selectID += delta;
		if (selectID < 0) 
		{
			selectID = UIconfig.RoleMax - 1;
		}
		heroId = selectID % UIconfig.RoleMax;
		LTUIInterface.instance.setHeroId (heroId);

		for(int i=0;i<UIconfig.RoleMax;i++)
		{
			if(i == heroId)	
			{
				herotext[i].SetActive(true);
				heroselected[i].spriteName = "select_ok";
			}
			else
			{
				herotext[i].SetActive(false);
				heroselected[i].spriteName = "select";
			}
		}

		// Only the selected role stays active, and animation is pointed at it before the special
		// action is replayed.
		for(int i=0;i<RolesAni.Length;i++)
		{
			if(i != heroId)
			{
				RolesAni[i].SetActive(false);
			}
			else
			{
				RolesAni[i].SetActive(true);
			}
		}

		animation = RolesAni[heroId].animation;
		// Replays the special action on a hero change, or when the same hero is reselected while
		// the action is not playing.
		if(!animation.IsPlaying(UIconfig.actionName[1]) || old != heroId)
		{
			PlayAnimOneMore();	
		}
		
		FlushAll ();

        // Passes heroId + 1 so the voice id and heroMusicID are 1-based.
        StartCoroutine("waitAMoment", heroId + 1);
	}

    IEnumerator waitAMoment(int HeroId)
    {
        // A different hero clears the lock, so its voice plays at once. Repeated presses on the
        // same hero within 2.3 s stay silent.
        if (heroMusicID != HeroId)
        {
            heroMusicID = HeroId;
            lockselectHero = false;
        }

        if (!lockselectHero)
        {
            lockselectHero = true;
            MusicManager.self.PlayPlayerChoose(HeroId);
            yield return new WaitForSeconds(2.3f);
            lockselectHero = false;
        }
    }
 
	#region 点击按钮

	public void onLeft()
	{
        MusicManager.self.playButtonClick();
		onSelectHero (null, -1);
	}

	public void onRight()
	{
        MusicManager.self.playButtonClick();
        onSelectHero(null, 1);
	}

    [HideInInspector]
    public bool lockselectHero = false;

	public void onPlay()
	{
        MusicManager.self.playButtonClick();
        if (LTUIManager.instance == null) 
		{
			Debug.LogError("LTUIManager instance is null");
			return;
		}

        GameObject rolegObj = RolesAni[heroId].gameObject;

        // Stops and clears the role's particles before hiding the roles, so no effect lingers when
        // the upgrade panel opens.
        ParticleSystem[] pslist = rolegObj.transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pslist.Length; i++)
        {
            pslist[i].Stop();
            pslist[i].Clear();
        }
        roles.gameObject.SetActive(false);
        LTUIManager.instance.ShowPanel("UpdatePropertyPanel");
		UIUpdateHero hePanel = LTUIManager.instance.GetPanel("UpdatePropertyPanel").GetComponent<UIUpdateHero>();
		if(hePanel != null)
		{				
			// Hands the chosen hero to the upgrade panel before that panel refreshes itself
			// through FlushAll.
			hePanel.curRoleId = heroId;
			hePanel.ConditionToGantanhao();

            LTUIManager.instance.GetPanel("UpdatePropertyPanel").SendMessage("FlushAll");
        
            MusicManager.self.PlayChooseHero();
		}
		LTUIManager.instance.HidePanel("MainMenuPanel",false);
		// Calls Visible on the scene object named "Game" after the menu panel is hidden.
		GameObject.Find("Game").SendMessage ("Visible");
	}
	
	public void onSm()
	{

        MusicManager.self.playButtonClick();
		MainMenuState = false;
		if (PaymentManager.instance.paymentSdk.haveMoreGame())
		{
			PaymentManager.instance.paymentSdk.startMoreGame();
		}
	}

    public void onKf()
    {
        AldeniaManager.instance.aldeniaSDK.openKefu();
        Debug.Log("onSm3");
    }
	public void onSm3()
	{
        MusicManager.self.playButtonClick();
		Debug.Log("onSm3");
	}
	
	public void onSm4()
	{
        MusicManager.self.playButtonClick();
        Debug.Log(" onSm4");
	}

	public void onClickActionA()
	{
		MainMenuState = false;
        MusicManager.self.playButtonClick();
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "normal");
	}
	
	public void onClickActionB()
	{
        Debug.Log(" onClickActionB");
		MainMenuState = false;

       
        MusicManager.self.PlayDialogOut_In();
 
        ActivityCenterManager.instance.gameObject.GetComponent<ActivityCenterTest>().OnActivity();
        // Reads the hero id from LTUIInterface, which onSelectHero keeps equal to heroId.
        int roleid = LTUIInterface.instance.getHeroId();
        GameObject rolegObj = RolesAni[roleid].gameObject;
     

        ParticleSystem[] pslist = rolegObj.transform.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pslist.Length; i++)
        {
            pslist[i].Stop();
            pslist[i].Clear();
        }
        // Hides the selected hero's particle object; PlayAnimOneMore turns it back on at the next
        // special action.
        ROLES_Particle[roleid].gameObject.SetActive(false);
	} 

    public void onBaidu1813()
    {
        Application.OpenURL("http://m.18183.com/xcmzxdkp/158201.html");
    }

    public void onClickSetting()
	{
        MusicManager.self.playButtonClick();
        if (settingObj.activeSelf)
        {
            settingObj.SetActive(false);
        }
        else 
        {
            settingObj.SetActive(true);
        }
		Debug .Log("onClickSetting");
	}
	
	public void onClickRank()
	{
        MusicManager.self.playButtonClick();
		Debug .Log("onClickRank");
	}

	public void onClickMusic(GameObject obj)
	{
        // The flag is toggled first: true plays the background music and false pauses it. The
        // button sprite then follows the same mapping used in Start.
        LTUIInterface.instance.IsMute = !LTUIInterface.instance.IsMute;
        MusicManager.self.playButtonClick();
		if( LTUIInterface.instance.IsMute ) {
            UILoopMusicManager.self.PlayUIBackMusic();
		}else{
            UILoopMusicManager.self.PauseUIBackMusic();
		}
        UISprite bg = obj.transform.FindChild("Background").GetComponent<UISprite>();
        bg.spriteName = LTUIInterface.instance.IsMute ? "main_music" : "main_unmusic";
		Debug .Log("onClickMusic");
	}

	public void onClickHelp()
	{
        MusicManager.self.PlayDialogOut_In();
		MainMenuState = false;
		LTUIManager.instance.ShowPanel ("MainHelpPanel", 1200);
		UIMainHelp mainHelpP = LTUIManager.instance.GetPanel("MainHelpPanel").GetComponent<UIMainHelp>();
		// The open tween plays only if the panel has the component and it has a tween assigned;
		// About follows the same pattern.
		if (mainHelpP != null && mainHelpP.tp != null)
		{
			mainHelpP.tp.PlayForward();
		}
	}
	
	public void onClickAbout()
	{
        MusicManager.self.PlayDialogOut_In();
		MainMenuState = false;
		LTUIManager.instance.ShowPanel ("MainAboutPanel", 1200);
		UIMainAbout mainAboutP = LTUIManager.instance.GetPanel("MainAboutPanel").GetComponent<UIMainAbout>();
		if (mainAboutP != null && mainAboutP.tp != null)
		{
			mainAboutP.tp.PlayForward();
		}
	}
	public void onClose()
	{
        AldeniaManager.instance.channelSDK.exitGame();
        MusicManager.self.playButtonClick();
	}

    public void PlayAnimOneMore()
    {
        // Plays the special action, then queues the idle action so the role returns to idle. The
        // particle effect is cleared and restarted so each trigger begins from an empty system.
        ROLES_Particle[heroId].playOnAwake = true;
        animation.Play(UIconfig.actionName[1]);
        animation.PlayQueued(UIconfig.actionName[0]);

        ROLES_Particle[heroId].Stop();
        ROLES_Particle[heroId].Clear();
        ROLES_Particle[heroId].Play();
        ROLES_Particle[heroId].gameObject.SetActive(true);
    }
    #endregion
}
