using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("MainMenu",3.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }
    void MainMenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }
    public void LvOne()
    {
        CancelInvoke("MainMenu");
        SceneManager.LoadSceneAsync(1);
    }

}
