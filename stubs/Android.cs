// Stand-in for the Android side behind AndroidJavaObject: the game's activity with its ad and billing
// services, not rebuilt. Each call prints `method(args)`; a video is reported watched to its end, as the
// Android side does, and a purchase answers unpaid.
namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName) =>
            (T)(object)(className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject() : null);
    }

    public class AndroidJavaObject
    {
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "showVideoInGame") GameObject.Find("UIData")?.SendMessage("viewsuccess");
            if (methodName == "startbuy") Debug.Log("startbuy: not paid, nothing sent back");
        }
    }
}
