/*
 * Keeps one instance alive across scene loads and forwards game requests to Android by calling
 * static Java methods on the class of the current activity object cached in s_jo. Awake sets up
 * the instance and the cache, and the ad, banner, icon, purchase and quit methods then call named
 * methods on it. viewsuccess reads viewstate, which the caller sets before the video starts, to
 * choose between unlocking the next ML level key and handing off to WeaponSwitch. buysuccess
 * passes a product id to MenuManager, and isNewDay keeps a slash-separated list of seen dates in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UIData : MonoBehaviour
{
    public static UIData _Instance = null;
    #region 初始化
    public int Switch;//是否开启广告
    public static AndroidJavaObject s_jo;
    public int viewstate=0;//1通关2武器解锁
    void Awake()
    {
        // The first instance becomes _Instance and survives scene loads, and any later copy
        // destroys its own GameObject.
        if (_Instance == null)
        {
            //DontDestroyOnLoad不销毁
            DontDestroyOnLoad(gameObject);
            _Instance = this;
        }
        else if (_Instance != this)
        {
            Destroy(gameObject);
        }

        AndroidSingle();
        print("awake");
    }
    #endregion
    /// <summary>
    /// 调用安卓
    /// </summary>
    public void AndroidSingle()
    {
        // s_jo is static, so the activity lookup runs once per process, and a null result is
        // logged and retried on a later Awake.
        if (s_jo == null)
        {
            AndroidJavaClass entryActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            s_jo = entryActivity.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
                return;
            }
            Debug.Log("jni init finish");
        }
    }
    /// <summary>
    /// 视频1
    /// </summary>
    /// <param name="a"></param>
    public void ShowAd(string a)
    {
        Debug.Log("调用安坐原生==========" + a);
        // ShowAd relies on Awake having cached the activity and passes the placement string
        // unchanged, for example "main" from WeaponSwitch.
        s_jo.CallStatic("showAdInGame", a);
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAdXX()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showVideoInGame");
        Debug.Log("显示广告1");
    }
    public void ShowAdZS()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("exitGame","2");
        Debug.Log("显示广告2");
    }
    /// <summary>
    /// 显示bn
    /// </summary>
    public void ShowAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("showBannerInGame");
        }
        Debug.Log("显示广告3");
    }
    /// <summary>
    /// 关闭BN
    /// </summary>
    public void hideAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("hideBannerInGame");
        }
        Debug.Log("显示广告4");
    }
    
    /// <summary>
    /// 显示原生
    /// </summary>
    public void showAdicon()
    {
        Debug.Log("显示原生icon");
        if (s_jo != null)
        {
            // A missing showads key reads as 0, so the icon shows unless the flag was saved as 1.
            if (PlayerPrefs.GetInt("showads", 0) != 1)
            {
                s_jo.CallStatic("showAdiconInGame");
            }
        }
    }
    /// <summary>
    /// 隐藏原声
    /// </summary>
    public void hideAdicon()
    {
        Debug.Log("隐藏原生icon");
        if (s_jo != null)
        {
            s_jo.CallStatic("hideAdiconInGame");
        }
    }

    public void SwitchPay(string b)
    {
        // int.Parse throws a FormatException on non-integer text and leaves Switch unchanged; "1"
        // stores 1.
        Switch = int.Parse(b);
        Debug.Log("==========java调用Unity+++++++++==call set ad switchUnity" + b);
    }

    public void UnityStar()
    {
        s_jo.CallStatic("JavaStar");
        Debug.Log("==========调用java+++++++++==JavaStar");
    }
    public void buyshow(string pid)
    {
        s_jo.CallStatic("startbuy",pid);
    }
    //确定是第二天

    public static bool isNewDay()
    {
        // If today's long date string is not yet in AllDay, it is appended after a slash and the
        // call returns true, so a second call on the same day returns false.
        if (PlayerPrefs.GetString("AllDay").Contains(System.DateTime.Now.ToLongDateString()) == false)
        {
            string dates = PlayerPrefs.GetString("AllDay");
            PlayerPrefs.SetString("AllDay", dates + '/'+ System.DateTime.Now.ToLongDateString());
         
            return true;
        }
        return false;
    }
    public void QuitGame()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("QuitGame");
        Debug.Log("退出游戏");
    }

    // Update is called once per frame
    void Update()
    {
     
            
    }

    public bool Probability(int id)
    {
        // Random.Range with ints excludes the upper bound, so i runs from 1 to 100 and the result
        // is true with chance id%. For example, id 30 gives 30%.
        int i = Random.Range(1, 101);
        if (i <= id)
        {
            return true;
        }
       return false;
    }
	/// <summary>
    /// 看视频广告回调成功
    /// </summary>
    public void viewsuccess()
    {
        // Values other than 1 and 2 do nothing.
        if (viewstate == 1)
        {
            //解锁地图
            for (int i = 1; i <= 20; i++)
            {
                string key = "ML" + i;
             
                Debug.Log("关卡==========="+ PlayerPrefs.GetInt(key));
                // GetInt gives 0 for a missing key, so this unlocks the lowest of ML1 to ML20 that
                // is unset or 0 and stops. For example, with ML1 and ML2 at 1, ML3 becomes 1, and
                // if all twenty are nonzero nothing changes.
                if (PlayerPrefs.GetInt(key) == 0)
                {
                    Debug.Log("解锁关卡======="+i);
                    PlayerPrefs.SetInt(key, 1);
                    break;
                }
            }
            hideAdBN();
        }
        else if (viewstate == 2)
        {
             // This works only while an object named GunManager with a WeaponSwitch is in the
             // loaded scene.
             GameObject.Find("GunManager").GetComponent<WeaponSwitch>().viewsuccess();
        }
    }
    /// <summary>
    /// 支付成功回调
    /// </summary>
    /// <param name="pid"></param>
    public void buysuccess(string pid)
    {
        // GameObject.Find returns null when GameManager/MenuManager is absent.
        GameObject menuManager = GameObject.Find("GameManager/MenuManager");
        menuManager.GetComponent<MenuManager>().buysuccess(pid);
    }
}
