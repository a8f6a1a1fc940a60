/*
 * Runs a one-time elevator ride. When the player hovers the object within 2 units while holding
 * the wrench, pressing E fades to black, plays the elevator sound and freezes the controller.
 * After 12 seconds it teleports the player to elevatorPos, fades back in and restores movement 0.1
 * seconds later. The static ElevatorMoving flag stays true for the whole ride, and GamePauseMenu
 * reads it to ignore Escape.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class BrokenElevator : MonoBehaviour
    {
        public float TheDistance;
        public bool isMoving;

        [Header("References")]
        public GameObject InteractImage;
        public GameObject blackScreen;
        public GameObject brokenElevator2;
        public Transform elevatorPos;
        bool MouseOver;

        void Update()
        {
            TheDistance = PlayerDistance.DistanceFromTarget;

            // Distance alone hides the prompt; at 2 units or less it keeps whatever state the
            // hover check last left it in.
            if (TheDistance > 2f)
            {
                InteractImage.SetActive(false);
            }

            if (MouseOver && TheDistance <= 2f && WrenchInteract.instance.hasWrench == true)
            {
                InteractImage.SetActive(true);

                if (Input.GetKeyDown("e"))
                {
                    // isMoving is never cleared, so E presses after the first ride do nothing.
                    if (isMoving == false)
                    {
                        ElevatorMoving.ElevatorIsMoving = true;
                        isMoving = true;
                        brokenElevator2.SetActive(true);
                        NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = false;
                        blackScreen.GetComponent<Animation>().Play("ImageFadeIn");
                        GameAudioManager.instance.elevatorSFX.Play();
                        Invoke("UseElevator", 12f);
                    }
                }
            }
        }

        void UseElevator()
        {
            NoteDatabase.instance.Player.transform.position = elevatorPos.position;
            blackScreen.GetComponent<Animation>().Play("ImageFadeOut");
            Invoke("EnablePlayerMovement", 0.1f);
        }

        void EnablePlayerMovement()
        {
            ElevatorMoving.ElevatorIsMoving = false;
            NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = true;
        }

        void OnMouseOver()
        {
            MouseOver = true;
        }

        void OnMouseExit()
        {
            MouseOver = false;
        }
        
    }
}
