/*
 * Connects the Game scene's UI to the ExistingDBScript singleton. It shows the first question when
 * the scene starts and forwards answer clicks and the next-level button to the singleton. It also
 * shows the result and rate panels when the singleton asks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour
{

    public GameObject obgm;
    public GameObject rate;


    void Start() {
        ExistingDBScript.Instance.setData(0);
    }

    public void openPanelRate() {
        rate.SetActive(true);
    }

    public void btnOtvet() {
        // The clicked button comes from the EventSystem; its label is the answer, and its name
        // lets clickOtvet find it again.
        GameObject button = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        string text = button.GetComponentInChildren<Text>().text;
        ExistingDBScript.Instance.clickOtvet(text, button.name);
    }

    public void nextLevel()
    {
        ExistingDBScript.Instance.nextLevel();
    }

    IEnumerator ShowResult(string text)
    {
        yield return new WaitForSeconds(0);
        obgm.SetActive(true);
        obgm.GetComponentsInChildren<Text>()[0].text = text;
    }

    public void result(string text) {

        StartCoroutine(ShowResult(text));

    }
}
