using System.Collections;
using UnityEngine;

/// <summary>
/// The menu is driven by the menuPage string. Each value selects one branch of OnGUI, so the
/// strings must match exactly.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GUISkin menuSkin; // The GUI style to use for this menu.
    /// <summary>
    /// x and y are fractions of the screen marking the menu's centre; width and height are pixels.
    /// Example: x = 0.5 and width = 400 on a 1920-wide screen gives a left edge of 960 - 200 = 760.
    /// This is only worked out in Start, so later resolution changes do not move the menu.
    /// </summary>
    public Rect menuArea; // The screen area for the full menu.
    public Rect titleArea; // The screen area for the menu's title.
    /// <summary>
    /// These rects are drawn inside the menu group, so their coordinates are relative to the menu
    /// area's top-left corner, not the screen.
    /// </summary>
    public Rect instructionButton; // The screen area for the instruction button.
    public Rect scenario_1Button; // The screen area for the scenario 1 button.
    public Rect scenario_2Button; // The screen area for the scenario 2 button.
    public Rect quitButton; // The screen area for the quit button.
    public Rect instructions; // The screen area for the Instructions screen.

    private string menuPage = "main"; // Allow us to switch between different menu pages.
    private string menuTitle = "Aerial Lift Hazard Recognition"; // Changeable title to match the selected button.
    private Rect menuAreaNormalized; // Help us display the menu according to different screen sizes.
    private float waitTime = 0.1f; // Time to wait before loading level.

    // Use this for initialization.
    void Start()
    {
        // Adjust our menu according to screen size.
        menuAreaNormalized = new Rect(
            menuArea.x * Screen.width - menuArea.width * 0.5f,
            menuArea.y * Screen.height - menuArea.height * 0.5f,
            menuArea.width, menuArea.height);

    }

    // Draw the menu.
    void OnGUI()
    {

        // Assign GUI style, specifically uSkin.
        GUI.skin = menuSkin;

        // Create menu area.
        GUI.BeginGroup(menuAreaNormalized);

        // Create window title based on selected button.
        GUI.Label(titleArea, menuTitle);

        ///////////////////////////////////////////////////////////////////////////////
        // MAIN MENU INTERFACE
        if (menuPage == "main")
        {
            // The title label has already been drawn in this pass, so a title change shows from
            // the next OnGUI call.
            menuTitle = "Aerial Lift Hazard Recognition";
            // ButtonAction reads waitTime when it starts, so the value set on the current page is
            // the delay used.
            waitTime = 0.1f;

            // INSTRUCTION button:  A great place to put directions or help.
            if (GUI.Button(instructionButton, "Instructions"))
            {
                menuPage = "instructions";
            }

            // SCENARIO 1 button:  load Scissor Lift simulation.
            if (GUI.Button(scenario_1Button, "Scissor Lift"))
            {
                menuPage = "scissorlift";
            }

            // SCENARIO 2 button:  load Boom Lift simulation.
            if (GUI.Button(scenario_2Button, "Boom Lift"))
            {
                menuPage = "boomlift";
            }

            // QUIT button:  End items in the current level, then quit application.  
            if (GUI.Button(quitButton, "Quit"))
            {
                // Quitting goes through the coroutine, so it waits waitTime (0.1 s from this
                // page). Application.Quit is ignored in the Editor, where only the log line shows
                // it ran.
                StartCoroutine(ButtonAction("quit"));
            }

        }
        ///////////////////////////////////////////////////////////////////////////////
        // INSTRUCTIONS INTERFACE
        else if (menuPage == "instructions")
        {

            // INSTRUCTIONS LABEL:  A great place to put directions or help.
            menuTitle = "Instructions";
            // Every info page shares the instructions rect. The back button below reuses the
            // quitButton rect, so it sits where Quit was.
            GUI.Label(instructions, "Select the scenario you wish to run.  Scenario 1 is a scissor lift.  Scenario 2 is a boom lift.  Use the keyboard controls to manuever the lift into the proper position.  Complete the scenario by parking the lift in the final location.  Pay attention and try to avoid any hazards you might encounter.  Press 'H' on the keyboard to access the Help Menu.");

            // BACK TO MAIN MENU:  Allow user to return to main meun from instructions
            if (GUI.Button(quitButton, "Main Menu"))
            {
                menuPage = "main";
            }
        }
        ///////////////////////////////////////////////////////////////////////////////
        // LOAD SCISSOR LIFT SIMULATION
        else if (menuPage == "scissorlift")
        {

            // SCISSOR LIFT ALERT:  Advise user what will happen when clicking start level
            menuTitle = "Scissor Lift";
            GUI.Label(instructions, "The scissor lift simulation will load momentarily. Pay attention to the opening video for further instructions.  Press the 'Escape' key at any time during the simulation to return to the main menu.");
            // Set before the coroutine starts so the message stays readable for five seconds
            // before the scene loads.
            waitTime = 5.0f;

            // This code automatically starts Scissor Lift and places the camera into first person
            StartCoroutine(ButtonAction("Scenario_01"));

        }
        ///////////////////////////////////////////////////////////////////////////////
        // LOAD BOOM LIFT SIMULATION
        else if (menuPage == "boomlift")
        {

            // BOOM LIFT ALERT:  Advise user that the Boom Lift hasn't been developed yet

            menuTitle = "Boom Lift";
            GUI.Label(instructions, "The boom lift simulation is under construction and will be added at a later date. Check the NORBETOR Aerial Lift Safety web site for updates.");

            // BACK TO MAIN MENU:  Allow user to return to main meun from instructions
            if (GUI.Button(quitButton, "Main Menu"))
            {
                menuPage = "main";
            }
        }
        // End the entire GUI menu area.
        GUI.EndGroup();
        
    }
    
    // Tells QUIT button when to load the next level.
    IEnumerator ButtonAction(string levelName)
    {

        // Wait before loading the level or quitting.
        yield return new WaitForSeconds(waitTime);

        // If QUIT button clicked.
        if (levelName == "quit")
        {

            // Quit the application
            Application.Quit();
            
            // Print to the console that we've closed the game
            Debug.Log("Quit Application");
        }
        // If the Scissor Lift is chosen we'll want to load the Scissor Lift scene after the menu page
        // changes to scissorlift, which triggers the five second delay and displays the messages again.
        else
        {
            // levelName must match a scene name in the build settings. "quit" is taken by the
            // branch above.
            Application.LoadLevel(levelName);
        }
    }
    
}
