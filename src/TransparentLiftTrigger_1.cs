/*
 * Handles reaching the first target. Start finds scene objects by name and hides the later stages.
 * A LiftControlBox entering the trigger hides the first platform and path and raises a message
 * box, and OnGUI freezes time until OK is clicked. The click sets m_btnpressed, which the next
 * Update handles in WaitForButton: it moves and turns the lift, shows the second stage and
 * disables this object, so neither Update nor OnGUI runs again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransparentLiftTrigger_1 : MonoBehaviour
{

	public GameObject scissorLift;
	public Animation scissorLiftAnim;
	public AudioClip collisionSound;
    public GUISkin openingSkin;
    public Rect textArea;
    public bool guiEnabled;

	GameObject m_tp2;
	GameObject m_db2;
	GameObject m_db3;
	GameObject m_tb2;
	GameObject m_path1;
	GameObject m_path2;
	GameObject m_path3;
    GameObject m_path4;
	GameObject m_endtarget;

	AnimationClip m_animClip;
	public bool m_btnpressed;

	public string colliderName;

	void Start()
	{
		m_btnpressed = false;

		m_tp2 = GameObject.Find("TransparentPlatform2");
		m_db2 = GameObject.Find("DummyBox2");
		m_db3 = GameObject.Find("DummyBox3");
		m_tb2 = GameObject.Find("TriggerBox2");
		m_path1 = GameObject.Find("Path_1");
		m_path2 = GameObject.Find("Path_2");
		m_path3 = GameObject.Find("Path_3");
        m_path4 = GameObject.Find("Path_4");
		m_endtarget = GameObject.Find("EndTarget");

		m_animClip = GameObject.Find("scissor_lift").GetComponent<Animation>().clip;

		// Only the first stage stays visible here; WaitForButton brings back the second-stage
		// objects.
		m_db2.SetActive(false);
		m_db3.SetActive(false);
		m_tb2.SetActive(false);
		m_path2.SetActive(false);
		m_path3.SetActive(false);
        m_path4.SetActive(false);
		m_endtarget.SetActive(false);
    }

	void Update()
	{
		WaitForButton();
    }

	void OnTriggerEnter(Collider col)
	{
		// Set for every collider that enters, whether or not its tag matches below.
		colliderName = col.name;

        if (col.gameObject.tag == "LiftControlBox")
        {
			GetComponent<AudioSource>().PlayOneShot(collisionSound);
			GameObject.Find("TransparentPlatform1").SetActive(false);
            m_path1.SetActive(false);

            guiEnabled = true;
        }
    }


    void OnGUI()
    {
        if (!guiEnabled)
            return;

        Cursor.visible = true;
        GUI.skin = openingSkin;
        // textArea.x and y are screen fractions, while width and height are pixels; with x 0.5, a
        // screen 1920 wide and a box 400 wide, the left edge is 960 - 200 = 760.
        Rect boxRect = new Rect(textArea.x * Screen.width - textArea.width * .5f, textArea.y * Screen.height, textArea.width, textArea.height);
        GUI.Box(boxRect, "");
        Rect labelRect = boxRect;
        labelRect.y = labelRect.y - 60;
        GUI.Label(labelRect, "TARGET 1 of 3");
        labelRect.y = labelRect.y + 40;
        GUI.Label(labelRect, "Reached successfully!");
        labelRect.y = labelRect.y + 40;
        GUI.Label(labelRect, "Click OK to proceed to the next target.");

        int width = 40;
        int height = 30;
        float xpos = textArea.x * Screen.width - width * .5f;
        float ypos = textArea.y * Screen.height + 165;
        // A click restores normal time and returns; otherwise every GUI pass while the box is up
        // sets timeScale to 0, which freezes the scene while Update keeps polling the flag.
        if (GUI.Button(new Rect(xpos, ypos, width, height), "OK"))
        {
            Time.timeScale = 1;
            m_btnpressed = true;
            return;
        }

        if (!m_btnpressed)
            Time.timeScale = 0;
    }


	void WaitForButton()
	{
		if (!m_btnpressed)
			return;

        m_btnpressed = false;

		Cursor.visible = false;

		// repositions the scissor lift towards the next target.
		scissorLiftAnim[m_animClip.name].time = 5;
		scissorLift.transform.localPosition = new Vector3(-20, 1.75f, 15);

		// localEulerAngles returns a Vector3 copy, so the yaw is changed on the copy and then
		// written back.
		Vector3 liftAngle = scissorLift.transform.localEulerAngles;
		liftAngle.y = 180;
		scissorLift.transform.localEulerAngles = liftAngle;

		m_tp2.SetActive(true);
		m_db2.SetActive(true);
		m_path2.SetActive(true);
        guiEnabled = false;
        gameObject.SetActive(false);
	}
}
