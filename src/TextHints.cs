using UnityEngine;

public class TextHints : MonoBehaviour
{
    //Private Communication Channel Variables
    private float timer = 0.0f;

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<GUIText>().enabled)
        {
            // Counts only while visible, hiding the hint 4 s after it appears.
            timer += Time.deltaTime;
            if (timer >= 4.0f)
            {
                GetComponent<GUIText>().enabled = false;
                timer = 0.0f;
            }
        }
    }

    /*
    * Displays the given on-screen instruction string.
    */
    void ShowHint(string message)
    {
        // A hint shown while one is visible keeps the running timer, so it may vanish in under 4
        // s.
        GetComponent<GUIText>().text = message;
        if (!GetComponent<GUIText>().enabled)
        {
            GetComponent<GUIText>().enabled = true;
        }
    }
}
