/*
 * Ends scenario 1 when an object tagged LiftControlBox enters the trigger. It plays a sound,
 * records the end time, hides Path_4 and EndTarget, and turns on a results panel. Collision totals
 * and the start time arrive through the message methods. OnGUI then draws these totals, the
 * elapsed time and a Main Menu button. Without RecordStartTime, startTime stays 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalTargetTrigger : MonoBehaviour
{
    public AudioClip collisionSound;

    //Collision Counters
    public float liftCollisionTotal;
    public float workerCollisionTotal;

    //Private Communication Channel Variables
    private float elapsedTime;
    private float endTime;
    private float startTime;
    private string elapsedTimeString;

    private GameObject m_path4;
    private GameObject m_endtarget;

    //Public Communication Channel Variables
    public GUISkin closingSkin;
    public Rect textArea;
    public bool guiEnabled;


    public bool m_btnpressed;
    public string colliderName;



    void Awake()
    {
        // GameObject.Find only returns active objects, so both must be active when Awake runs.
        m_path4 = GameObject.Find("Path_4");
        m_endtarget = GameObject.Find("EndTarget");
    }

    // Methods to monitor hazard collision counts
    void LiftCollisionCounter(float liftCollision)
    {
        // Adds each reported amount, and nothing in this class resets the totals.
        liftCollisionTotal = liftCollisionTotal + liftCollision;
    }

    void WorkerCollisionCounter(float workerCollision)
    {
        workerCollisionTotal = workerCollisionTotal + workerCollision;
    }

    void OnTriggerEnter(Collider col)
    {
        // Stored for every collider, even ones without the matching tag.
        colliderName = col.name;
        if (col.gameObject.tag == "LiftControlBox")
        {
            GetComponent<AudioSource>().PlayOneShot(collisionSound);
            endTime = Time.time;
            m_path4.SetActive(false);
            m_endtarget.SetActive(false);
            guiEnabled = true;
        }
    }

    // Records the starting time of scenario 1.
    void RecordStartTime(float initialTime)
    {
        startTime = initialTime;
    }

    void OnGUI()
    {
        if (!guiEnabled)
        {
            return;
        }

        Cursor.visible = true;
        // Converts seconds to minutes, then floors to one decimal: 95 s gives 1.583, then 1.5.
        elapsedTime = (endTime - startTime) / 60f;
        elapsedTime = Mathf.Floor(elapsedTime * 10) / 10;
        GUI.skin = closingSkin;

        //Sets Drawing Area
        Rect boxRect = new Rect(textArea.x * Screen.width - (textArea.width * 0.5f), textArea.y * Screen.height, textArea.width, textArea.height);
        // textArea.x and y are screen fractions, and the box is centred horizontally on that
        // point.
        GUI.Box(boxRect, "");

        //Sets Label Formatting
        Rect labelRect = boxRect;
        // Labels start 85 pixels above the box top, then step down by 40 and 25.
        labelRect.y -= 85;

        GUI.Label(labelRect, "SCENARIO 1 COMPLETE");
        labelRect.y += 40;

        GUI.Label(labelRect, "Lift Collisions = " + liftCollisionTotal);
        labelRect.y += 25;

        GUI.Label(labelRect, "Worker Collisions = " + workerCollisionTotal);
        labelRect.y += 25;

        GUI.Label(labelRect, "Elapsed Time = " + elapsedTime + " min");

        //Sets Button Size/Format
        int btnwidth = 150;
        int btnheight = 30;

        //Centers Buttons on Drawing Location
        float xpos = textArea.x * Screen.width - (btnwidth * 0.5f);

        // The button sits 225 pixels below the box top, centred on the box's x.
        float ypos = textArea.y * Screen.height + 225f;

        if (GUI.Button(new Rect(xpos, ypos, btnwidth, btnheight), "Main Menu"))
        {
            SceneManager.LoadScene("0_Menu");
            Cursor.visible = false;
        }
    }
}
