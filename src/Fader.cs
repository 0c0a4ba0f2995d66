using UnityEngine;

public class Fader : MonoBehaviour
{
    public GUITexture loadGUI;
    // Start is called before the first frame update
    void Start()
    {
        // Negative half-screen offsets centre the texture on its position; the size is read only
        // once, at Start.
        Rect rect = new Rect(-Screen.width * 0.5f, -Screen.height * 0.5f, Screen.width, Screen.height);
        GetComponent<GUITexture>().pixelInset = rect;
    }

    void LoadAnim()
    {
        Instantiate(loadGUI);
    }
}
