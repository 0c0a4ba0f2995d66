/*
 * Pressing H shows or hides the help panel and plays this object's help sound on every press.
 */
using UnityEngine;

public class Help : MonoBehaviour
{
    public GameObject helpPanel;
    public AudioSource audioHelp;


    private void Start()
    {
        // Replaces any inspector value with the AudioSource on this same object.
        audioHelp = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
        {
            helpPanel.SetActive(!helpPanel.activeSelf);
            audioHelp.Play();
        }
    }
}
