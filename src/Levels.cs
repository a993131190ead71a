/*
 * Enables or disables the level buttons btn2 to btn plus maxCount using the "open" flags saved in
 * PlayerPrefs, and loads the chosen level into the singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levels : MonoBehaviour
{
    public int maxCount = 10;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Start");
        // Level 1 is skipped, so its button keeps its scene setting; a level with no saved flag
        // stays locked.
        for (int i = 2; i <= maxCount; i++) {
            if (PlayerPrefs.GetString("level" + i).Equals("open")) {
                GameObject.Find("btn"+i).GetComponent<Button>().interactable = true;
            }
            else
            {
                GameObject.Find("btn" + i).GetComponent<Button>().interactable = false;
            }
        }
    }

    public void loadData(int level) {
        ExistingDBScript.Instance.loadLevel(level);
    }
}
