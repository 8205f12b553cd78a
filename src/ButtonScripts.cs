using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScripts : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void openScene(string scene)
    {
        // The scene must be listed in the build settings for loading it by name to work.
        SceneManager.LoadScene(scene);
    }

    public void exitApp()
    {
        // This has no effect inside the Editor.
        Application.Quit();
    }
}
