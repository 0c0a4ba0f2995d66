using UnityEngine;

public class LiftCollisionWorker : MonoBehaviour {
    public AudioSource collisionAudio;
    public GUISkin collisionSkin;
    public Rect textArea;  //Position and size of the message box, x and y relative to the screen
    public bool guiEnabled; //Check whether GUI has been enabled


    void OnCollisionEnter(Collision collision)
    {
        guiEnabled = true;
        // collisionAudio must be assigned in the Inspector. Play restarts the clip on each hit
        // instead of layering copies.
        collisionAudio.Play();
    }

    void OnCollisionExit(Collision collision)
    {
        // Any contact ending hides the message.
        guiEnabled = false;
    }

    //This function is called when drawing GUI
	void OnGUI ()
    {
        //Unless a collision has activated the GUI you don't want to draw it
        if(guiEnabled == false)
        {
            return;
        }

        GUI.skin = collisionSkin; //Set the GUI skin     

        // x and y are screen fractions, and the box is centred horizontally on x.
        Rect rectangle = new Rect((textArea.x * Screen.width) - textArea.width * 0.5f, textArea.y * Screen.height, textArea.width, textArea.height); //Set the Rect where you want to draw the message
        GUI.Box(rectangle, "Worker Collision Detected"); //Draw a visible box of our rectangle with additional style options 
	}
}
