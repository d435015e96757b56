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
        // Two loads are started together, one by build index and one by name through the older
        // API.
        SceneManager.LoadSceneAsync(1);
        Application.LoadLevelAsync("MainMenu");
    }

}
