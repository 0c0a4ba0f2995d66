using UnityEngine;

public class LiftCollisions : MonoBehaviour {
    AudioSource collisionAudio;
    public AudioClip collisionClip;
    public GUISkin collisionSkin;
    public Rect textArea;  //Position and size of the message box, x and y relative to the screen
    public bool guiEnabled; //Check whether GUI has been enabled

    public float liftCollisionCount = 0;
    public float workerCollisionCount = 0;

    Collider bodyCollider;

    void OnCollisionEnter(Collision collision)
    {
        // Only the first contact's collider is kept, and it stays set after exit, so
        // OnGUI reads the tag of the object hit most recently.
        bodyCollider = collision.contacts[0].otherCollider;
        guiEnabled = true;
        // Get the audio source
        collisionAudio = gameObject.GetComponent<AudioSource>();
        // Check if gameObject already has an audiosource so it doesn't add extra audiosources on every collision
        if (!collisionAudio)
        {
            // The added AudioSource stays on the object, so later collisions reuse it.
            collisionAudio = gameObject.AddComponent<AudioSource>();
        }
        // Make sure the sound doesn't play when the the scene loads
        collisionAudio.playOnAwake = false;
        // Play the sound  
        collisionAudio.PlayOneShot(collisionClip);

    }

    void OnCollisionExit(Collision collision)
    {
        guiEnabled = false;
        // Only the "Worker" tag counts as a worker hit; every other tag adds to the lift count.
        if(collision.collider.gameObject.tag == "Worker")
        {
            workerCollisionCount++;
            GameObject.Find("DummyBox4").SendMessage("WorkerCollisionCounter", 1f);
        }
        else
        {
            liftCollisionCount++;
            GameObject.Find("DummyBox4").SendMessage("LiftCollisionCounter", 1f);
        }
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

        // x and y are fractions of the screen, and the box is centred on x. Example: x 0.5, width
        // 200, screen 1920 gives a left edge of 860.
        Rect defaultRectangle = new Rect((textArea.x * Screen.width) - textArea.width * 0.5f, textArea.y * Screen.height, textArea.width, textArea.height); //Set the Rect where you want to draw the message
        if(bodyCollider.gameObject.tag == "Worker")
        {
            // Width is fixed at 400, but the left edge is still offset by textArea.width.
            Rect workerRectangle = new Rect((textArea.x * Screen.width) - textArea.width * 0.5f, textArea.y * Screen.height, 400, textArea.height); //Set the Rect where you want to draw the message
            GUI.Box(workerRectangle, "Worker Collision Detected"); //Draw a visible box of our rectangle with additional style options 
        }
        else
        {
            GUI.Box(defaultRectangle, "Collision Detected"); //Draw a visible box of our rectangle with additional style options 
        }
        
    }
}
