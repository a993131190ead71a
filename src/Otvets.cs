/*
 * Builds a review list for the current level: one copy of the otvet template for each question in
 * the singleton's person list, placed under the object tagged Otvet.
 */
using UnityEngine;
using UnityEngine.UI;

public class Otvets : MonoBehaviour
{
    public GameObject otvet;

    // Start is called before the first frame update
    void Start()
    {
        foreach (Person item in ExistingDBScript.Instance.person)
        {
            GameObject clone = Instantiate(otvet, new Vector3(0, 0, 0), Quaternion.identity);
            clone.transform.SetParent(GameObject.FindGameObjectWithTag("Otvet").transform, false);
            // The template's first three Text children receive the question, the correct answer
            // Otvet1 and the detailed answer, in that order.
            clone.GetComponentsInChildren<Text>()[0].text = item.Vopros;
            clone.GetComponentsInChildren<Text>()[1].text = item.Otvet1;
            clone.GetComponentsInChildren<Text>()[2].text = item.DetailedAnswer;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
