using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CoconutWin : MonoBehaviour
{
    // This is adjusted by the collecting script. There are three targets you can break.
    public static int targets = 0;
    public static bool haveWon = false;
    public AudioClip winSound;
    public GameObject cellPrefab;


    // Update is called once per frame
    void Update()
    {
        // Both fields are static, so every instance shares them and a scene reload keeps them;
        // once haveWon is set this never runs again.
        if (targets == 3 && haveWon == false)
        {
            targets = 0;
            GetComponent<AudioSource>().PlayOneShot(winSound);

            // Creates an instance of a floating cell near the player. This will trigger the cell to set off the 
            // cutscenes.
            GameObject cell = transform.Find("powerCell").gameObject;
            cell.transform.Translate(-1, 0, 0);
            // The new cell takes this object's rotation and the moved position, so the original is
            // destroyed only after it is copied.
            Instantiate(cellPrefab, cell.transform.position, transform.rotation);
            Destroy(cell);

            // haveWon is set to true so that this case won't trigger again.
            haveWon = true;
        }

    }
}
