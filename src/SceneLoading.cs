using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Invoke matches a method by name, and no MainMenu method is present on this class, so
        // nothing is called.
        Invoke("MainMenu",3.0f);
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void LvOne()
    {
        // Two loads are started together, one by build index and one by name through the older
        // API.
        SceneManager.LoadSceneAsync(1);
        Application.LoadLevelAsync("MainMenu");
    }

}
