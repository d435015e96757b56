using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class zhonggai : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The splash is shown for 2.5 seconds only until the first run completes; the flag is set
        // when it hides, so leaving the scene earlier shows it again next time.
        if (PlayerPrefs.GetInt("firstgame", 0) != 1)
        {
            Invoke("hide",2.5f);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
    void hide() {
        PlayerPrefs.SetInt("firstgame", 1);
        this.gameObject.SetActive(false);

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
