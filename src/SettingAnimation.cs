using UnityEngine;
using UnityEngine.UI;

public class SettingAnimation : MonoBehaviour {
    public GameObject Setting;
    public GameObject Panel;
    //设置按钮功能
    bool isSetting;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void PlayAnim(){
		Debug.Log("Playanim");
	}
	public void OnSetting() {        
		// Both clips must exist in the Panel's Animation component; SettingF opens the panel and
		// SettingB closes it.
		Panel.GetComponent<Animation>().Play("SettingF");
	}
	public void OffSetting() {       
		Panel.GetComponent<Animation>().Play("SettingB");
	}
}
