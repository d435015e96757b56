/*
 * Checks the menu scripts end to end on the example's scene: each test builds it, runs frames and
 * sends clicks or Android messages through Scene.Send, then reads back active objects, texts,
 * sliders, PlayerPrefs and the console text. The stubs report Android calls, scene loads, gizmos
 * and animations only as printed lines, so Printed is how most effects are seen. Time moves in
 * frames of 1/30 s, so waits are counted in frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The menus' jobs, each on the example's scene, driven as the example drives it.
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance per test, so the shared statics (scene, clock, invokes,
    /// PlayerPrefs, the UIData singleton and its Android object) are reset here; the console
    /// redirect is process-wide, which is why parallel runs are disabled above.
    /// </summary>
    public JobTests()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        UIData._Instance = null;
        UIData.s_jo = null;
        Console.SetOut(output);
    }

    /// <summary>
    /// Builds the scene and runs its first frame, giving each script Awake, Start and one Update,
    /// then drops that output so a test asserts only on its own.
    /// </summary>
    void Start()
    {
        Scene.Build();
        Engine.Frame(Scene.FrameTime);
        Printed();
    }

    // What was printed since the last call.
    string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    static void Send(string target, string value = null) => Scene.Send(target, value);
    static GameObject Find(string name) => GameObject.Find(name);
    static WeaponSwitch Guns => Find("GunManager").GetComponent<WeaponSwitch>();

    [Fact]
    public void SplashHidesAfterTwoAndAHalfSecondsOnTheFirstStartOnly()
    {
        // Start leaves the clock at 1/30 s; Wait(2.4) adds 72 frames to 73/30 ≈ 2.43 s and
        // Wait(0.1) 3 more to 76/30 ≈ 2.53 s, so the hide falls between the checks.
        Start();
        Scene.Wait(2.4f);
        Assert.NotNull(Find("Splash"));
        Assert.Equal(0, PlayerPrefs.GetInt("firstgame"));
        Scene.Wait(0.1f);
        Assert.Null(Find("Splash"));
        Assert.Equal(1, PlayerPrefs.GetInt("firstgame"));

        // Engine.Clear keeps PlayerPrefs, so with firstgame at 1 the rebuilt scene acts as a later
        // start.
        Engine.Clear();
        Start();
        Assert.Null(Find("Splash"));
    }

    [Fact]
    public void LoadingScreenAsksForTheMainMenuAfterThreeSeconds()
    {
        Start();
        // 87 frames reach 88/30 ≈ 2.93 s; 3 more reach 91/30 ≈ 3.03 s.
        Scene.Wait(2.9f);
        Assert.DoesNotContain("MainMenu", Printed());
        Scene.Wait(0.1f);
        Assert.Contains("SceneManager.LoadSceneAsync(MainMenu)", Printed());

        Engine.Clear();
        Start();
        Send("Loading.LvOne");
        Scene.Wait(3);
        // The exact match requires that after LvOne only the build-index load prints and the
        // pending MainMenu load never does.
        Assert.Equal("SceneManager.LoadSceneAsync(1)\n", Printed());
    }

    [Fact]
    public void SettingsPanelPlaysItsClips()
    {
        Start();
        Send("Setting.OnSetting");
        Send("Setting.OffSetting");
        Send("Setting.PlayAnim");
        Assert.Equal("Panel: Animation.Play(SettingF)\nPanel: Animation.Play(SettingB)\nPlayanim\n", Printed());
    }

    [Fact]
    public void WeaponMenuStartsOnThePistol()
    {
        Start();
        Assert.Equal(new[] { "Pistol" }, Guns.weapons.Where(w => w.activeSelf).Select(w => w.name));
        Assert.Equal("手枪", Find("gunName").GetComponent<Text>().text);
        Assert.Equal("100/300", Find("AssaultValue").GetComponent<Text>().text);
        Assert.Equal(new[] { 0.5f, 0.32f, 0.221f, 0.34f },
            new[] { "damageSlider", "criticalslider", "accurateSlider", "ammoSlider" }.Select(n => Find(n).GetComponent<Slider>().value));
        // GameObject.Find skips inactive objects, so Null means the button was deactivated.
        Assert.Null(Find("preBtn"));
        Assert.NotNull(Find("nextBtn"));
    }

    [Fact]
    public void NextAndPreviousStepWithinTheListAndStopAtItsEnds()
    {
        Start();
        // Previous at the first weapon keeps index 0; six nexts from 0 stop at the last index, 5.
        Send("GunManager.preWeapon");
        Assert.Equal(0, Guns.currentWeapon);
        for (int i = 0; i < 6; i++) Send("GunManager.nextWeapon");
        Assert.Equal(5, Guns.currentWeapon);
        Assert.Equal(new[] { "Sniper" }, Guns.weapons.Where(w => w.activeSelf).Select(w => w.name));
        Assert.Equal("精英狙击手", Find("gunName").GetComponent<Text>().text);
        Assert.Null(Find("nextBtn"));
        Assert.NotNull(Find("preBtn"));

        Send("GunManager.preWeapon");
        Assert.Equal(new[] { "M4" }, Guns.weapons.Where(w => w.activeSelf).Select(w => w.name));
        Assert.Equal("M4", Find("gunName").GetComponent<Text>().text);
        Assert.Equal(0.7f, Find("criticalslider").GetComponent<Slider>().value);
        Assert.NotNull(Find("nextBtn"));
    }

    [Fact]
    public void PlayIsShownOnlyOnThePistolAndStartsTheGame()
    {
        Start();
        Assert.NotNull(Find("playBtn"));
        Assert.Null(Find("viewBtn"));
        Send("GunManager.nextWeapon");
        Assert.Null(Find("playBtn"));
        Assert.NotNull(Find("viewBtn"));
        Send("GunManager.preWeapon");

        // The -1 default makes a missing key fail rather than pass as 0.
        Send("GunManager.Play");
        Assert.Equal(0, PlayerPrefs.GetInt("currentWeapon", -1));
        Assert.Contains("SceneManager.LoadSceneAsync(GamePlay)", Printed());
    }

    [Fact]
    public void WatchedVideoUnlocksTheWeapon()
    {
        Start();
        Send("GunManager.nextWeapon");
        Send("GunManager.showviewpanel");
        Assert.Contains("showAdInGame(main)", Printed());
        Assert.NotNull(Find("viewpanel"));

        // The stub's showVideoInGame sends viewsuccess to UIData at once, so the reward runs
        // inside this one Send with viewstate 2.
        Send("GunManager.viewplay");
        Assert.Equal(2, UIData._Instance.viewstate);
        string printed = Printed();
        Assert.Contains("showVideoInGame()", printed);
        // Searching after showVideoInGame() requires a second showAdInGame(main) following the
        // video, not just the one from showviewpanel.
        Assert.Contains("showAdInGame(main)", printed.Substring(printed.IndexOf("showVideoInGame()")));
        Assert.Null(Find("viewpanel"));
        Assert.NotNull(Find("viewsuccesspanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("currentWeapon"));

        Send("GunManager.load");
        Assert.NotNull(Find("loadpanel"));
        Assert.Null(Find("viewsuccesspanel"));
        Assert.Contains("SceneManager.LoadSceneAsync(GamePlay)", Printed());

        Send("GunManager.showviewpanel");
        Send("GunManager.closeviewpanel");
        Assert.Null(Find("viewpanel"));
        Send("GunManager.viewplay");
        Send("GunManager.closeviewsuccesspanel");
        Assert.Null(Find("viewsuccesspanel"));
    }

    [Fact]
    public void BackShowsAnAdAndAsksForTheMainMenu()
    {
        Start();
        Send("GunManager.back");
        Assert.EndsWith("showAdInGame(main)\nSceneManager.LoadSceneAsync(MainMenu)\n", Printed());
    }

    [Fact]
    public void WeaponTurnsByItsSpeedEachFrame()
    {
        Start();
        Scene.Wait(1);
        // Start's frame plus 30 frames give 31 Updates; at 0.2 degrees each that is 6.2, checked
        // to 3 decimals.
        Assert.Equal(31 * 0.2f, Find("Pistol").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void SelectedGizmoDrawsARedSphere()
    {
        Start();
        Engine.Select(Find("GizmoPoint"));
        Assert.Equal("Gizmos.DrawSphere((3, 0, 0), 1) in RGBA(1, 0, 0, 1)\n", Printed());
    }

    [Fact]
    public void FirstUIDataIsKeptAndASecondIsDestroyed()
    {
        // No frame runs, so these lines come only from Awake, which AddComponent calls as each
        // script is added.
        Scene.Build();
        Assert.Equal("DontDestroyOnLoad(UIData)\njni init finish\nawake\n", Printed());
        UIData first = Find("UIData").GetComponent<UIData>();
        Assert.Same(first, UIData._Instance);
        // The second UIData's Awake prints and removes its own object, while the static instance
        // stays the first.
        UIData second = new GameObject("UIData").AddComponent<UIData>();
        Assert.Same(first, UIData._Instance);
        Assert.DoesNotContain(second.gameObject, Engine.objects);
        Assert.Equal("awake\n", Printed());
    }

    [Fact]
    public void AdsReachTheirAndroidMethods()
    {
        Start();
        foreach (string m in new[] { "ShowAdXX", "ShowAdZS", "ShowAdBN", "hideAdBN", "showAdicon", "hideAdicon", "UnityStar", "QuitGame" }) Send("UIData." + m);
        Send("UIData.ShowAd", "pause");
        // Keeps lines ending in ')', the form the Android stub prints its calls in.
        string[] called = Printed().Split('\n').Where(l => l.EndsWith(")")).ToArray();
        Assert.Equal(new[] { "showVideoInGame()", "exitGame(2)", "showBannerInGame()", "hideBannerInGame()", "showAdiconInGame()",
            "hideAdiconInGame()", "JavaStar()", "QuitGame()", "showAdInGame(pause)" }, called);

        PlayerPrefs.SetInt("showads", 1);
        Send("UIData.showAdicon");
        Assert.DoesNotContain("showAdiconInGame", Printed());
    }

    [Fact]
    public void EachVideoUnlocksTheLowestLockedLevel()
    {
        Start();
        PlayerPrefs.SetInt("ML1", 1);
        PlayerPrefs.SetInt("ML3", 1);
        // viewstate is a public field, so Scene.Send sets it by reflection, converting "1" to its
        // type.
        Send("UIData.viewstate", "1");
        Send("UIData.viewsuccess");
        Assert.Equal(1, PlayerPrefs.GetInt("ML2"));
        Assert.Equal(0, PlayerPrefs.GetInt("ML4"));
        Assert.Contains("hideBannerInGame()", Printed());

        // With levels 1 to 3 open, these 17 calls open 4 through 20; one more leaves ML21 unset
        // and prints no unlock line.
        for (int i = 4; i <= 20; i++) Send("UIData.viewsuccess");
        Assert.Equal(1, PlayerPrefs.GetInt("ML20"));
        Printed();
        Send("UIData.viewsuccess");
        Assert.DoesNotContain("解锁关卡", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("ML21"));
    }

    [Fact]
    public void AndroidSwitchesTheAds()
    {
        Start();
        Send("UIData.SwitchPay", "1");
        Assert.Equal(1, UIData._Instance.Switch);
        // Engine.Call invokes with DoNotWrapExceptions, so the FormatException for "on" reaches
        // the test unwrapped, and Switch keeps 1.
        Assert.Throws<FormatException>(() => Send("UIData.SwitchPay", "on"));
        Assert.Equal(1, UIData._Instance.Switch);
    }

    [Fact]
    public void PurchaseAnswersUnpaidAndOnlyTheStoresSuccessRemovesTheAds()
    {
        Start();
        Send("UIData.buyshow", "noads");
        Assert.Contains("startbuy(noads)", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("showads"));
        // Scene.Send refuses buysuccess and only logs, so showads stays 0; the direct call below
        // stands for the store.
        Send("UIData.buysuccess", "noads");
        Assert.Equal(0, PlayerPrefs.GetInt("showads"));

        UIData._Instance.buysuccess("noads");
        Assert.Equal(1, PlayerPrefs.GetInt("showads"));
        Assert.Contains("hideAdiconInGame()", Printed());
        Send("UIData.showAdicon");
        Assert.DoesNotContain("showAdiconInGame", Printed());
    }

    [Fact]
    public void NewDayIsTrueOnceADay()
    {
        // Runs without Start; PlayerPrefs were cleared in the constructor, so the first call is a
        // new day and stores today's date in AllDay.
        Assert.True(UIData.isNewDay());
        Assert.Contains(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("AllDay"));
        Assert.False(UIData.isNewDay());
    }

    [Fact]
    public void ProbabilityIsTrueWithIdPercent()
    {
        Start();
        // 1000 draws each: 0 must never give true, 100 always.
        Assert.DoesNotContain(Enumerable.Range(0, 1000), _ => UIData._Instance.Probability(0));
        Assert.All(Enumerable.Range(0, 1000), _ => Assert.True(UIData._Instance.Probability(100)));
    }
}
