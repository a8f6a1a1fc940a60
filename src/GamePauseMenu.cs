/*
 * Escape opens the pause menu, unlocking and showing the cursor and disabling the player's
 * controller; ResumeGame hides the menu and the cursor and re-enables the controller.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class GamePauseMenu : MonoBehaviour
    {
        public GameObject pauseMenuUi;
        public static bool IsPaused;
        public GameObject Player;
        public AudioSource caveAmbience;
		
        public void Start()
        {
        }

        // Update is called once per frame
        public void Update()
        {
            // Escape is ignored during an elevator ride, while BrokenElevator holds
            // ElevatorMoving.ElevatorIsMoving true.
            if (Input.GetKeyDown (KeyCode.Escape) && !ElevatorMoving.ElevatorIsMoving)
            {
                // The condition assigns the flipped IsPaused and enters only when that result is
                // true.
                if (IsPaused = (IsPaused == false))

                {
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    IsPaused = false;
                    pauseMenuUi.SetActive(true);
                    Player.GetComponent<FirstPersonController>().enabled = false;
                }
            }
        }


        public void ResumeGame()
        {
            Cursor.visible = false;
            IsPaused = false;
            pauseMenuUi.SetActive(false);
            Player.GetComponent<FirstPersonController>().enabled = true;
        }
    }
}
