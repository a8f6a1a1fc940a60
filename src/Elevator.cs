/*
 * Lets the player ride an elevator by looking at it within two units and pressing E: input is
 * locked, the screen fades to black, and twelve seconds later UseElevator moves the player to
 * elevatorPos, fades back in and returns control 0.1 s after. isMoving and the static
 * ElevatorMoving flag stay raised for the whole ride.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class Elevator : MonoBehaviour
    {

        public float TheDistance;

        public bool isMoving;

        [Header("References")]
        public GameObject InteractImage;

        public GameObject blackScreen;
        public Transform elevatorPos;

        private bool MouseOver;

        void Update()
        {
            TheDistance = PlayerDistance.DistanceFromTarget;

            if (TheDistance > 2)
            {
                InteractImage.SetActive(false);
            }

            if (MouseOver == true && TheDistance <= 2)
            {
                InteractImage.SetActive(true);

                // isMoving blocks a second press during the ride, which would otherwise schedule
                // another teleport.
                if (Input.GetKeyDown("e") && isMoving == false)
                {
                    ElevatorMoving.ElevatorIsMoving = true;
                    isMoving = true;
                    NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = false;
                    blackScreen.GetComponent<Animation>().Play("ImageFadeIn");
                    GameAudioManager.instance.elevatorSFX.Play();
                    // Example: press at t=0, teleport and fade-out at t=12, movement back at
                    // t=12.1.
                    Invoke("UseElevator", 12f);
                }
            }
        }

        private void UseElevator()
        {
            NoteDatabase.instance.Player.transform.position = elevatorPos.position;
            blackScreen.GetComponent<Animation>().Play("ImageFadeOut");
            Invoke("EnablePlayerMovement", 0.1f);
        }

        void EnablePlayerMovement()
        {
            isMoving = false;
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
