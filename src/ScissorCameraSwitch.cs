/*
 * Switches the view among three cameras, enabling one camera and its matching AudioListener and
 * disabling the other two. The Fire7 button cycles through the views, while number keys 1 to 3
 * jump straight to a view. cameraId holds the current view, so cycling continues from whichever
 * view either input chose last.
 */
using UnityEngine;

 public class ScissorCameraSwitch : MonoBehaviour
 {
    /// <summary>
    /// View index: 0 is fpsCamera, 1 is folCamera, 2 is tpsCamera; it starts at 0 without touching
    /// the cameras, so their first enabled states come from the scene.
    /// </summary>
    private int cameraId = 0;
     public Camera fpsCamera;
     public Camera tpsCamera;
     public Camera folCamera;
 
     public AudioListener fpsAudio;
     public AudioListener tpsAudio;
     public AudioListener folAudio;
     
     void Update ()
     {
         this.CameraControl();
     }
 
     void CameraControl()
     {
        if (Input.GetButtonDown("Fire7"))
        {
            // Increment then wrap, so presses go 0 to 1 to 2 to 0; from 2 the index becomes 3 and
            // resets to 0.
            cameraId++;
            if (cameraId > 2)
            {
                cameraId = 0;
            }
            switch (cameraId)
            {
                case 0:
                    fpsCamera.enabled = true;
                    tpsCamera.enabled = false;
                    folCamera.enabled = false;
                    fpsAudio.enabled = true;
                    tpsAudio.enabled = false;
                    folAudio.enabled = false;
                    break;
                case 1:
                    fpsCamera.enabled = false;
                    tpsCamera.enabled = false;
                    folCamera.enabled = true;
                    fpsAudio.enabled = false;
                    tpsAudio.enabled = false;
                    folAudio.enabled = true;
                    break;
                case 2:
                    fpsCamera.enabled = false;
                    tpsCamera.enabled = true;
                    folCamera.enabled = false;
                    fpsAudio.enabled = false;
                    tpsAudio.enabled = true;
                    folAudio.enabled = false;
                    break;
            }
            // Returning here means a number key pressed in the same frame as Fire7 is ignored.
            return;
        }

        // Each key also sets cameraId, so the next Fire7 press advances from this view.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            cameraId = 0;
            fpsCamera.enabled = true;
            tpsCamera.enabled = false;
            folCamera.enabled = false;
            fpsAudio.enabled = true;
            tpsAudio.enabled = false;
            folAudio.enabled = false;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            cameraId = 1;
            fpsCamera.enabled = false;
            tpsCamera.enabled = false;
            folCamera.enabled = true;
            fpsAudio.enabled = false;
            tpsAudio.enabled = false;
            folAudio.enabled = true;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            cameraId = 2;
            fpsCamera.enabled = false;
            tpsCamera.enabled = true;
            folCamera.enabled = false;
            fpsAudio.enabled = false;
            tpsAudio.enabled = true;
            folAudio.enabled = false;
        }

    }
 }
