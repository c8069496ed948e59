/*
 * Reveals fullText one character at a time into the Text on the same object, then enables the
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TypeWriter : MonoBehaviour
{
    public float delay = 0.1f;
    [SerializeField]private string fullText;
    private string currentText;

    [SerializeField]private Button button;

    void Start()

    {

        StartCoroutine(ShowText());

    }
 
    IEnumerator ShowText()

    {

        // The bound is inclusive, so the loop shows every prefix from the empty one to the whole
        // string: "abc" at 0.1 s takes four steps, about 0.4 s.
        for (int i = 0; i <= fullText.Length; i++)

        {

            currentText = fullText.Substring(0, i);

            this.GetComponent<Text>().text = currentText;

            yield return new WaitForSeconds(delay);

        }
        button.enabled = true;

    }

 
}
