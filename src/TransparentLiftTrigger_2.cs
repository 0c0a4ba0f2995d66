/*
 * Handles reaching the second target. A LiftControlBox entering the trigger hides platform 2 and
 * path 2 and shows a message. OnGUI freezes time until OK is clicked, and the next Update turns
 * the lift, shows platform 3, dummy box 3 and path 3, then disables this object.
 */
using UnityEngine;

public class TransparentLiftTrigger_2 : MonoBehaviour
{

    public GameObject scissorLift;
	public Animation scissorLiftAnim;
	public AudioClip collisionSound;
    public GUISkin openingSkin;
    public Rect textArea;
    public bool guiEnabled;

    GameObject m_tp3;
	GameObject m_db3;
    GameObject m_path2;
	GameObject m_path3;

	AnimationClip m_animClip;
	public bool m_btnpressed;


	/// <summary>
	/// GameObject.Find returns only active objects, so these names must be active when Awake runs.
	/// </summary>
	void Awake()
	{
		m_btnpressed = false;

		m_tp3 = GameObject.Find("TransparentPlatform3");
		m_db3 = GameObject.Find("DummyBox3");
        m_path2 = GameObject.Find("Path_2");
		m_path3 = GameObject.Find("Path_3");

		m_animClip = GameObject.Find("scissor_lift").GetComponent<Animation>().clip;
	}

	void Update()
	{
		WaitForButton();
    }

	void OnTriggerEnter(Collider col)
	{
        if (col.gameObject.tag == "LiftControlBox")
        {
			GetComponent<AudioSource>().PlayOneShot(collisionSound);
			GameObject.Find("TransparentPlatform2").SetActive(false);
            m_path2.SetActive(false);

            guiEnabled = true;
        }
    }


    void OnGUI()
    {
        if (!guiEnabled)
            return;

        Cursor.visible = true;
        GUI.skin = openingSkin;
        Rect boxRect = new Rect(textArea.x * Screen.width - textArea.width * .5f, textArea.y * Screen.height, textArea.width, textArea.height);
        GUI.Box(boxRect, "");
        Rect labelRect = boxRect;
        labelRect.y = labelRect.y - 60;
        GUI.Label(labelRect, "TARGET 2 of 3");
        labelRect.y = labelRect.y + 40;
        GUI.Label(labelRect, "Reached successfully!");
        labelRect.y = labelRect.y + 40;
        GUI.Label(labelRect, "Click OK to proceed to the next target.");

        int width = 40;
        int height = 30;
        float xpos = textArea.x * Screen.width - width * .5f;
        float ypos = textArea.y * Screen.height + 165;
        if (GUI.Button(new Rect(xpos, ypos, width, height), "OK"))
        {
            Time.timeScale = 1;
            m_btnpressed = true;
            return;
        }

        // While the box is shown and OK has not been clicked, each GUI pass sets timeScale to 0;
        // the click path returns before this line, so the restored value of 1 stands.
        if (!m_btnpressed)
            Time.timeScale = 0;
    }

	void WaitForButton()
	{
		if (!m_btnpressed)
			return;

        m_btnpressed = false;
        Cursor.visible = false;

		// turns the scissor lift towards the next target.
		scissorLiftAnim[m_animClip.name].time = 5;

		// Only the yaw is set, to 180; in this stage the lift's position is left where it is.
		Vector3 liftAngle = scissorLift.transform.localEulerAngles;
		liftAngle.y = 180;
		scissorLift.transform.localEulerAngles = liftAngle;

		m_tp3.SetActive(true);
		m_db3.SetActive(true);
		m_path3.SetActive(true);
        guiEnabled = false;
        gameObject.SetActive(false);
    }
}
