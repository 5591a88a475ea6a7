/*
 * Shuts down the network connection and removes leftover scene objects, then loads a scene by
 * build index in the background while a loading screen shows progress. LoadLevel starts the
 * coroutine, which updates the slider and percentage text once per frame until the load finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LevelLoader : MonoBehaviour
{
    

    public GameObject LoadingScreen;
    public Slider Slider;
    public Text Progresstext;
    public static int currentLevel;
    public AudioSource tap;
    GameObject helipadEscapeGame;
    // Use this for initialization
    void Start()
    {
        // Looked up only once, so LoadLevel destroys whatever object had this name when the scene
        // started.
        helipadEscapeGame = GameObject.Find("HelipadEscapeGame");
    }

    public void LoadLevel(int SceneIndex)
    {  
    PhotonNetwork.Disconnect();
        Destroy(helipadEscapeGame);
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Destroy(GameObject.Find("DemoGUI"));
       Debug.Log("Deletion Completed... ") ;
               StartCoroutine(LoadAsynchronously(SceneIndex));
    }
    IEnumerator LoadAsynchronously(int SceneIndex)
    {

        tap.Play();

        AsyncOperation operation = SceneManager.LoadSceneAsync(SceneIndex);
        LoadingScreen.SetActive(true);

        currentLevel = PlayerPrefs.GetInt("currentLevel");
        Debug.Log(currentLevel + "hhhhj");

        while (operation.isDone==false)
        {
            // Unity reports load progress up to 0.9 before the scene activates, so dividing by 0.9
            // stretches that to 0–1. For example, 0.45 becomes 0.5 and shows as 50%.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            Slider.value = progress;
            Progresstext.text =(progress*100f) + "%";

            Debug.Log(progress);
          
            yield return null;
            
            
        }
    }
}
