using UnityEngine;
using UnityEngine.SceneManagement;

public class loadScene : MonoBehaviour {

    public string scene;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Loads the scene named in the inspector. That scene must be included in the build settings.
    /// </summary>
    public void Loadscene()
    {
        SceneManager.LoadScene(scene);
    }
}
