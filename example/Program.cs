// The example host: does the engine's part for the scripts of src/ on the stand-in of stubs/. It builds
// the menu scene in code, runs frames at 30 a second and passes each line typed on its input to the scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

if (args.Length > 0) PlayerPrefs.KeepIn(args[0]);
Scene.Build();
Engine.Frame(Scene.FrameTime);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        if (words[0] == "wait") Scene.Wait(float.Parse(words[1]));
        else if (words[0] == "select") Engine.Select(GameObject.Find(words[1]));
        else if (words[0] == "show")
        {
            foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
                Console.WriteLine("  " + o.name + " " + o.GetComponent<Text>()?.text + o.GetComponent<Slider>()?.value
                    + (o.GetComponent<Gunrotate>() != null ? "rotation " + o.transform.eulerAngles : ""));
        }
        else
        {
            Scene.Send(words[0], words.Length > 1 ? words[1] : null);
        }
    }
    catch (Exception e)
    {
        Debug.LogError(e.GetType().Name + ": " + e.Message);
    }
}

/// <summary>
/// The menu scene, built as the engine would load it, with every script of src/ on the objects that
/// they look up by name.
/// </summary>
public static class Scene
{
    public const float FrameTime = 1f / 30;

    public static void Build()
    {
        Add<UIData>("UIData");
        GameObject menu = new GameObject("MenuManager");
        menu.transform.parent = new GameObject("GameManager").transform;
        menu.AddComponent<MenuManager>();
        Add<zhonggai>("Splash");
        Add<SceneLoading>("Loading");
        SettingAnimation setting = Add<SettingAnimation>("Setting");
        setting.Setting = setting.gameObject;
        setting.Panel = Add<Animation>("Panel").gameObject;
        Add<DrawGizmos>("GizmoPoint").transform.position = new Vector3(3, 0, 0);

        WeaponSwitch guns = Add<WeaponSwitch>("GunManager");
        guns.weapons = new[] { "Pistol", "ShortGun", "AK47", "MP5", "M4", "Sniper" }.Select(n => Add<Gunrotate>(n).gameObject).ToArray();
        guns.damageSlider = Add<Slider>("damageSlider");
        guns.criticalslider = Add<Slider>("criticalslider");
        guns.accurateSlider = Add<Slider>("accurateSlider");
        guns.ammoSlider = Add<Slider>("ammoSlider");
        guns.gunName = Add<Text>("gunName");
        guns.AssaultValue = Add<Text>("AssaultValue");
        guns.nextBtn = new GameObject("nextBtn");
        guns.preBtn = new GameObject("preBtn");
        guns.playBtn = new GameObject("playBtn");
        guns.viewBtn = new GameObject("viewBtn");
        guns.loadpanel = Hidden("loadpanel");
        guns.viewpanel = Hidden("viewpanel");
        guns.viewsuccesspanel = Hidden("viewsuccesspanel");
    }

    // "Object.method value": a click or an Android message, then a frame; a field of that name is set,
    // as in the Inspector. The store's success call comes only from the store.
    public static void Send(string target, string value)
    {
        try
        {
            int dot = target.IndexOf('.');
            GameObject go = GameObject.Find(target.Substring(0, dot)) ?? throw new ArgumentException("no active object " + target.Substring(0, dot));
            string member = target.Substring(dot + 1);
            MonoBehaviour script = go.GetComponent<MonoBehaviour>();
            var field = script?.GetType().GetField(member);
            if (member == "buysuccess") Debug.LogError("buysuccess comes only from the store");
            else if (field != null) field.SetValue(script, Convert.ChangeType(value, field.FieldType));
            else go.SendMessage(member, value);
        }
        finally
        {
            Engine.Frame(FrameTime);
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static GameObject Hidden(string name)
    {
        GameObject o = new GameObject(name);
        o.SetActive(false);
        return o;
    }
}
