/*
 * Reveals a UI Text one character at a time, every delayTime seconds, starting from the text it
 * holds at Start.
 */
using UnityEngine;

using UnityEngine.UI;

using System.Collections;

using System.Collections.Generic;

 

public class TypeText : MonoBehaviour {

 

    private Text txt;

    private int nextIndex = 0;

    private string str;

    private char[] chars;

 

    [Range(0.01f,1)]

    public float delayTime = 0.05f;

 

    void Start()

    {

        txt = gameObject.GetComponent<Text>();

        // The characters are taken once, so the whole text stays visible until the first delay
        // ends. Empty text is never rewritten.
        chars = txt.text.ToCharArray();

        StartCoroutine(typeText());

    }

 

    private IEnumerator typeText()

    {

        // nextIndex is a field, so progress survives between steps but is never reset.
        while (nextIndex < chars.Length)

        {

            yield return new WaitForSeconds(delayTime);

           str = "";

            // Rebuilds the prefix from the start each step, so the character at nextIndex shows after
            // nextIndex + 1 delays.
            for (int i = 0; i <= nextIndex; i++)

            {

                str += chars[i].ToString();

            }
            nextIndex += 1;
            txt.text = str;

        }

    }


}
