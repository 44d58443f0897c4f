/*
 * Persistent singleton that keeps the day's best score and best distance in PlayerPrefs, stored
 * through MD5Code. Both are reset to "0" when the stored yyyyMMdd day differs from today.
 * HandlePlayerScoreOnDie reports status text through a callback and saves the run. On a new best
 * it asks AldeniaSDK for a beat rate, otherwise it estimates one locally. onGotBeatOver handles a
 * percent_leaveScore reply and caches it. GetGameRank stores a callback and requests JSON;
 * onGotRankInfo parses it into overTime, userCount, imageUrl, mUserInfo and rankUsersInfo before
 * invoking that callback.
 */
using UnityEngine;
using LitJson;
using System;

public class RankManager : MonoBehaviour
{
    public delegate void OnServiceCallback();
    public delegate void OnHandlePlayerScoreOnDieCallback(string info);
	public static RankManager instance;
	public int highestScore;//最高分
	
	public int highestDistance;//最远距离

	public static int MaxRank = 10;

	public AldeniaManager aldeniaManger;

    public string overTime;
    public string userCount;
    public string imageUrl;

    public AldeniaUserInfo mUserInfo;
    public AldeniaUserInfo[] rankUsersInfo;

    /// <summary>
    /// Kept in a field so onGotBeatOver, which arrives separately, reports to the caller of
    /// HandlePlayerScoreOnDie.
    /// </summary>
    private OnHandlePlayerScoreOnDieCallback handleScoreCallback;
    private string detail;
    private OnServiceCallback getGameRankCallback;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (gameObject);	
        
		// AldeniaManager.instance must already be set here; its Awake assigns it, so it must
		// exist in the first scene.
		aldeniaManger = AldeniaManager.instance;
		Read ();
	}

	public int getRankScore (int id)
	{
		return 0;
	}

	// The date that "highestScoreDay" holds, as yyyyMMdd.
	private static int Today()
	{
		return int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
	}

	private void Read()
	{
		int highestScoreDay = PlayerPrefs.GetInt("highestScoreDay");
		// The whole date is stored as yyyyMMdd, so a record from the same day of another month is
		// dropped too. On first run the stored day is 0, which never matches, so both keys
		// are written as "0".
		int today = Today();
		if(highestScoreDay != today)
		{
			PlayerPrefs.SetInt("highestScoreDay", today);
			PlayerPrefs.SetString("highestScore", MD5Code.Encode("0"));
			PlayerPrefs.SetString("highestDistance", MD5Code.Encode("0"));
		}
		// The default applies only when the key is missing; the decoded text must parse as an int
		// or int.Parse throws.
		highestScore = int.Parse( MD5Code.Decode ( PlayerPrefs.GetString("highestScore", MD5Code.Encode("0"))));
		highestDistance = int.Parse( MD5Code.Decode ( PlayerPrefs.GetString("highestDistance", MD5Code.Encode("0"))));
		
	}

	public bool SaveScore(int score)
	{
		// Compares against the value on disk, not the highestScore field. With 1200 stored, a
		// score of 1500 is saved and returns true; 1200 returns false because the test is strictly
		// greater.
		int _highestScore = int.Parse( MD5Code.Decode ( PlayerPrefs.GetString("highestScore", MD5Code.Encode("0"))));
	
		Debug.Log("SaveScore: highestScore:" + _highestScore + " new Score:" + score);

		if(score > _highestScore)
		{
			Debug.Log("New Record: " +score);
			
			// Stamps the record with today's date so the next Read keeps it instead of resetting
			// it.
			PlayerPrefs.SetInt("highestScoreDay", Today());
			PlayerPrefs.SetString("highestScore", MD5Code.Encode(score.ToString()));
			
			highestScore = score;
			
			return true;
		}
		return false;
		
	}
	
	public bool SaveDistance(int dis)
	{
		int _highestDistance = int.Parse( MD5Code.Decode ( PlayerPrefs.GetString("highestDistance", MD5Code.Encode("0"))));
		
		Debug.Log("SaveDistance: highestDistance:" + _highestDistance + " new Distance:" + dis);

		if(dis > _highestDistance)
		{
			Debug.Log("New Record: " +dis);
			
			
			// Unlike SaveScore, this leaves highestScoreDay untouched.
			PlayerPrefs.SetString("highestDistance", MD5Code.Encode(dis.ToString()));
			
			highestDistance = dis;
			
			return true;
		}
		return false;
		
	}

	//上传分数
	public void HandlePlayerScoreOnGameOver(int score){

		// Uses <=, so a score equal to the best is uploaded too; the value sent is the
		// highestScore field, not the passed score.
		if (highestScore <= score) {
			Debug.Log("uploadScore:highestScore:" + highestScore + " score:" + score);

			SDKManager.instance.sdkInstance.SubmitScore(highestScore);
		}
	}

    //上传分数回调
    public void HandlePlayerScoreOnDie(OnHandlePlayerScoreOnDieCallback callBack = null)
    {
        try
        {
            handleScoreCallback = callBack;
            // Offline, the callback gets a failure message and nothing is saved.
            if (!aldeniaManger.aldeniaSDK.IsHaveInternet)
            {
                detail = "[000000]网络不通!\n无法获取您的排行信息！[-]";

                if (handleScoreCallback != null) handleScoreCallback(detail);
                return;
            }

            detail = "[000000]网络连接中...[-]";

            // The callback can fire more than once per run: first with this connecting text, then
            // with the result.
            if (handleScoreCallback != null) handleScoreCallback(detail);

            int totalScore = ActivityCenterManager.instance.GetPlayerRunScoreWithAdd();
            int totalRunDis = ActivityCenterManager.instance.GetPlayerRunDistance();

            SaveDistance(totalRunDis);

            // A new best is sent to the SDK, whose reply reaches onGotBeatOver later. Otherwise
            // the percentage is estimated from the cached values and reported at once, formatted
            // to two decimals, e.g. 42.50.
            if (SaveScore(totalScore))
            {
                AldeniaManager.instance.aldeniaSDK.getBeatRat(totalScore);
            }
            else
            {
                detail = "[000000]恭喜你成功打败全国[ff0000]" + string.Format("{0:f2}", getBeatInfo(totalScore)) + "%的玩家。";

                if (handleScoreCallback != null) handleScoreCallback(detail);
            }
        }
        catch (System.Exception e)
        {
        	
        }
    }

    /// <summary>
    /// Estimates the percent of players beaten from the last cached reply: per = leaveScore /
    /// percent, result = score / per, clamped to 1..100. With 60 and 30000 cached, per is 500, so a
    /// score of 20000 gives 40. Before any reply, random defaults are drawn again on every call;
    /// integer Random.Range excludes its upper bound.
    /// </summary>
    public float getBeatInfo(int score)
    {
        float[] percents = new float[2];

        percents[0] = PlayerPrefs.GetInt("beat_percent", UnityEngine.Random.Range(30, 95));
        percents[1] = PlayerPrefs.GetInt("beat_leaveScore", UnityEngine.Random.Range(20000, 40000));

        // A cached percent of 0 makes per infinite, so any finite score clamps to 1.
        float per = percents[1] / percents[0];

        return Mathf.Min(100, Mathf.Max(1, score / per));
    }

    public void onGotBeatOver(string info)
    {
        Debug.Log("onGotBeatOver.");

        if (info != null && info.Length > 0)
        {
            // Expects text like "75%_1200": the first part is shown as is, the second is the
            // points still needed for first place.
            string[] beatInfos = info.Split("_"[0]);

            if (beatInfos.Length > 1)
            {
                if (int.Parse(beatInfos[1]) <= 0)//没有下一名，成为第一名！0！
                {
                    detail = "[000000]恭喜你成功打败全国[ff0000]所有玩家[-]。\n成为第一名！";
                }
                else
                {
                    detail = "[000000]你已经超过了全国[ff0000]" + beatInfos[0] + "[-]的玩家。\n距离第一名还差" + beatInfos[1] + "积分。";
                }

                // Caches the reply for getBeatInfo, stripping "%" so 75 is stored. A non-numeric
                // part throws here, after detail is set but before the callback runs.
                setBeatInfo(int.Parse(beatInfos[0].Replace("%", string.Empty)), int.Parse(beatInfos[1]));

                Debug.Log("handleScoreCallback:" + handleScoreCallback);

                if (handleScoreCallback != null) handleScoreCallback(detail);
            }
        }
    }

    private void setBeatInfo(int percent, int leaveScore)
    {
        PlayerPrefs.SetInt("beat_percent", percent);
        PlayerPrefs.SetInt("beat_leaveScore", leaveScore);
    }

    
    public void GetGameRank(OnServiceCallback callBack)
    {
        // Clears earlier results before the request; mUserInfo stays blank unless the reply holds
        // a myrank object.
        mUserInfo = new AldeniaUserInfo();
		rankUsersInfo = null;
		getGameRankCallback = callBack;
		aldeniaManger.aldeniaSDK.getGameRank(onGotRankInfo);
	}

	public void onGotRankInfo(string data)
	{
        Debug.Log("RankManager ---------->");
		
        Debug.Log("onGotRankInfo----------------->");

		Debug.Log("data:"+data);
		// An empty reply returns without invoking the stored callback, so the caller is not
		// notified.
		if(data.Length==0){
			return;
		}
	
		JsonData jsonData = JsonMapper.ToObject(data);
		
		// Only status 1 fills the fields. Any other status still reaches the callback below with
		// rankUsersInfo null and mUserInfo blank.
		if(jsonData["status"].ToString() == "1"){
			jsonData = jsonData["data"];
			// time is a count of seconds, turned into a day/hour/minute string below.
			overTime = jsonData["time"]+string.Empty;
			Debug.Log("Over Time Seconds:" + overTime.ToString());
			overTime = GetTimeFormatStr(int.Parse(overTime));
		
			Debug.Log("Over Time :" + overTime);
			
			// If reading count throws, a fixed placeholder text is shown instead.
			try{
				userCount = jsonData["count"]+string.Empty;
				Debug.Log("User Count:" + userCount);
			}catch{
				userCount = "100000+";
				Debug.Log("count get error.");
			}
			
			imageUrl = jsonData["images"].ToString();
			
			Debug.Log("imageUrl :" + imageUrl);
			
			JsonData myRankJson = jsonData["myrank"];
			JsonData allRankJson = jsonData["rank"];
			
		
            Debug.Log(jsonData["myrank"].ToString() + "||||" + jsonData["myrank"].IsObject + "||||" + jsonData["myrank"].IsBoolean);
			
            // With no myrank object, the local best is submitted through the active SDKInstance
            // instead.
            if (jsonData["myrank"].IsObject)
            {
                mUserInfo.mySelf = true;
                mUserInfo.nickName = "我";
                mUserInfo.score = myRankJson["score"] + string.Empty;
                mUserInfo.rank = int.Parse(myRankJson["rank"] + string.Empty);
            }
            else
            {
                SDKManager.instance.sdkInstance.SubmitScore(highestScore);
            }
            
            mUserInfo.LogShow();
			
			if(allRankJson.IsArray){
				
				Debug.Log("allRankJson:" + allRankJson.ToString());

                // Sized up front; if an entry fails to parse, the loop stops and the remaining
                // slots stay null.
                rankUsersInfo = new AldeniaUserInfo[allRankJson.Count];

                AldeniaUserInfo info;
				try{
					for(int i=0 ; i<allRankJson.Count;i++ )
					{
						info = new AldeniaUserInfo();
                        info.userId = allRankJson[i]["uid"] + string.Empty;
                        info.nickName = allRankJson[i]["nickname"] + string.Empty;
                        info.score = allRankJson[i]["score"] + string.Empty;
                        info.rank = int.Parse(allRankJson[i]["rank"] + string.Empty);

						info.LogShow();

                        rankUsersInfo[i] = info;
					}
				}catch{
					Debug.Log("allRankJson error.");
				}
			}
		}
        // Runs for every non-empty reply, whatever its status.
        getGameRankCallback();
	}
	
	//秒计算成小时天
	public string GetTimeFormatStr(int time)
	{
		// Seconds are dropped: 90061 gives 1 day, (90061 % 86400) / 3600 = 1 hour and (90061 %
		// 3600) / 60 = 1 minute.
		int day = time / 86400;
		int hour = (time % 86400) / 3600;
		int minute = (time % 3600) / 60;
		
		string returnstr =  day + "天" + hour + "时" + minute + "分";
		return returnstr;
	}
}
