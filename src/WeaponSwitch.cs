/*
 * Runs the weapon selection screen: it shows one weapon prefab at a time, steps through them with
 * next and previous, and fills the stat sliders and labels for the chosen index. Start stores the
 * array length and shows currentWeapon, and Update then refreshes button visibility and the stat
 * panel each frame. Only index 0 can start play directly. Other weapons show the view button,
 * which sets UIData.viewstate to 2 so that UIData.viewsuccess calls back into viewsuccess here.
 * The chosen index is saved to PlayerPrefs before GamePlay loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WeaponSwitch : MonoBehaviour
{
    //武器预制体
    public GameObject[] weapons;
    //武器下表
    public int currentWeapon = 0;
    //武器数量
    int totalWeapon = 0;
    //攻击力
    public Slider damageSlider;
    //暴击率
    public Slider criticalslider;
    //精准度
    public Slider accurateSlider;
    //弹药量
    public Slider ammoSlider;
    //武器名文本
    public Text gunName;
    //限制文本
    public Text AssaultValue;

    public GameObject nextBtn;
    public GameObject preBtn;
    public GameObject playBtn;
    public GameObject viewBtn;
    public GameObject loadpanel;
    public GameObject viewpanel;
    public GameObject viewsuccesspanel;
    // Use this for initialization
    void Start()
    {
        // totalWeapon must be set before SwitchWeapon runs, because its loop is bounded by it.
        totalWeapon = weapons.Length;
        //显示第一把枪
        SwitchWeapon(currentWeapon);
    }

    // Update is called once per frame
    void Update()
    {
        // This is rechecked every frame, so the buttons follow currentWeapon wherever it changes;
        // with a single weapon both stay hidden.
        if (currentWeapon >= totalWeapon - 1)
        {
            nextBtn.SetActive(false);
        }
        else
        {
            nextBtn.SetActive(true);
        }
        if (currentWeapon <=  0)
        {
            preBtn.SetActive(false);
        }
        else
        {
            preBtn.SetActive(true);
        }
        // Each index from 0 to 5 has a fixed stat set. A higher index falls to default and leaves
        // the last written values on screen.
        switch (currentWeapon)
        {
            case 0:
                OnPistol();
                break;
            case 1:
                OnShortGun();
                break;
            case 2:
                OnAk47();
                break;
            case 3:
                OnMP5();
                break;
            case 4:
                OnM4();
                break;
            case 5:
                OnSniper();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 下一把枪
    /// </summary>
    public void nextWeapon()
    {
        //如果不是最后一把
        if (currentWeapon < totalWeapon - 1)
        {
            //跳到下一步枪
            ++currentWeapon;
            //切换武器
            SwitchWeapon(currentWeapon);
        }
    }
    /// <summary>
    /// 上一把枪
    /// </summary>
    public void preWeapon()
    {
        //如果不是第一把
        if (currentWeapon > 0)
        {
            //上一把枪
            --currentWeapon;
            //切换武器
            SwitchWeapon(currentWeapon);
        }
    }
    /// <summary>
    /// 返回主菜单
    /// </summary>
    public void back()
    {
        // This relies on UIData._Instance and its cached activity both existing.
        UIData._Instance.ShowAd("main");
        SceneManager.LoadSceneAsync("MainMenu");
    }


    /// <summary>
    /// 切换武器
    /// </summary>
    void SwitchWeapon(int index)
    {

        // Only the weapon at index stays active, so exactly one prefab shows when index is in
        // range.
        for (int i = 0; i < totalWeapon; i++)
        {
            if (i == index)
            {
                weapons[i].SetActive(true);
            }
            else
            {
                weapons[i].SetActive(false);
            }
        }
        // Any index but 0 swaps the play button for the video-unlock button.
        if (index == 0)
        {
            playBtn.SetActive(true);
            viewBtn.SetActive(false);
        }
        else
        {
            playBtn.SetActive(false);
            viewBtn.SetActive(true);
        }
    }
    //手枪ui面板
    void OnPistol()
    {
        // Slider values are fractions of the default 0 to 1 slider range, so 0.5 fills half the
        // damage bar.
        gunName.text = "手枪";
        AssaultValue.text = "100/300";
        damageSlider.value = 0.5f;
        criticalslider.value = 0.32f;
        accurateSlider.value = 0.221f;
        ammoSlider.value = 0.34f;
    }
    //短枪ui面板
    void OnShortGun()
    {
        gunName.text = "短枪";
        AssaultValue.text = "300/300";
        damageSlider.value = 0.9f;
        criticalslider.value = 0.42f;
        accurateSlider.value = 0.81f;
        ammoSlider.value = 0.34f;
    }
    //AK47ui面板
    void OnAk47()
    {
        gunName.text = "AK47";
        AssaultValue.text = "250/300";
        damageSlider.value = 0.6f;
        criticalslider.value = 0.62f;
        accurateSlider.value = 0.51f;
        ammoSlider.value = 0.44f;
    }
    //MP系列
    void OnMP5()
    {
        gunName.text = "MP5";
        AssaultValue.text = "280/300";
        damageSlider.value = 0.7f;
        criticalslider.value = 0.5f;
        accurateSlider.value = 0.81f;
        ammoSlider.value = 0.7f;
    }
    //M4
    void OnM4()
    {
        gunName.text = "M4";
        AssaultValue.text = "230/300";
        damageSlider.value = 0.6f;
        criticalslider.value = 0.7f;
        accurateSlider.value = 0.81f;
        ammoSlider.value = 0.6f;
    }
    //Sniper
    void OnSniper()
    {
        gunName.text = "精英狙击手";
        AssaultValue.text = "200/300";
        damageSlider.value = 1.0f;
        criticalslider.value = 0.9f;
        accurateSlider.value = 0.71f;
        ammoSlider.value = 0.6f;
    }
    //更多游戏
    public void MoreGames()
    {
    }
    //Rate Us
    public void Rateus()
        {
    }
    //Play Button on Click event calls this function to load the next scene which is the game
    public void Play()
    {
        //保存当前枪的下表
        PlayerPrefs.SetInt("currentWeapon", currentWeapon);
        // AdShow only waits 0.2 seconds, and the scene load below starts in this same call without
        // waiting for it.
        StartCoroutine("AdShow");
        SceneManager.LoadSceneAsync("GamePlay");
    }
    IEnumerator AdShow()
    {
        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// 播放视频解锁
    /// </summary>
    public void viewplay()
    {
        print("看视频开始");
        // UIData.viewsuccess checks viewstate 2 to route the video success back to this component.
        UIData._Instance.viewstate = 2;
        UIData._Instance.ShowAdXX();
    }
    /// <summary>
    /// 看视频
    /// </summary>
    public void showviewpanel()
    {
        UIData._Instance.ShowAd("main");
            viewpanel.SetActive(true);
     
    }
    /// <summary>
    /// 终止解锁
    /// </summary>
    public void closeviewpanel()
    {
        viewpanel.SetActive(false);
    }
    public void closeviewsuccesspanel()
    {
        viewsuccesspanel.SetActive(false);
    }
    //解锁成功
    public void viewsuccess()
    {
        // Saving the shown index here lets load() start GamePlay without going through Play.
        viewpanel.SetActive(false);
        viewsuccesspanel.SetActive(true);
        UIData._Instance.ShowAd("main");
        PlayerPrefs.SetInt("currentWeapon", currentWeapon);
    }
    /// <summary>
    /// The weapon index used by GamePlay is the one viewsuccess saved.
    /// </summary>
    public void load()
    {
        viewsuccesspanel.SetActive(false);
        loadpanel.SetActive(true);
        SceneManager.LoadSceneAsync("GamePlay");
    }
}
