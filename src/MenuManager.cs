/*
 * Records showads as 1 for a reported purchase and has UIData hide the ad icon.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// 支付成功：去广告
    /// </summary>
    public void buysuccess(string pid)
    {
        Debug.Log("支付成功=========" + pid);
        PlayerPrefs.SetInt("showads", 1);
        UIData._Instance.hideAdicon();
    }
}
