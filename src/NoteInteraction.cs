/*
 * Opens and closes a readable note: within 1.5 units and while hovering, E shows the panel
 * noteUI[noteNumber] from NoteDatabase and locks movement, and the next E closes it and restores
 * movement. noteOpen is raised only through OpenNote, 0.1 s after opening.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class NoteInteraction : MonoBehaviour
    {

        [Header("Stats")]
        public int noteNumber;
        public float TheDistance;
        public bool noteOpen;

        [Header("References")]
        public GameObject InteractImage;
        bool MouseOver;


        void Update()
        {
            TheDistance = PlayerDistance.DistanceFromTarget;

            if (TheDistance > 1.5)
            {
                InteractImage.SetActive(false);
            }

            if (MouseOver == true && TheDistance <= 1.5)
            {
                if (noteOpen == false)
                {
                    InteractImage.SetActive(true);
                }

                if (Input.GetKeyDown("e") && noteOpen == false)
                {
                    GameAudioManager.instance.pageTurnSFX.Play();
                    NoteDatabase.instance.noteUI[noteNumber].SetActive(true);
                    NoteDatabase.instance.noteUI[noteNumber].GetComponent<Animation>().Play("ImageFadeIn");
                    NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = false;
                    // The delay matters: the close check below runs in the same Update, so setting
                    // noteOpen now would see the same E press and shut the note at once.
                    Invoke("OpenNote", 0.1f);
                }
            }
            if (noteOpen == true)
            {
                // Closing needs no hover or distance check, so the player can close the note
                // wherever they look.
                if (Input.GetKeyDown("e"))
                {
                    GameAudioManager.instance.pageTurnSFX.Play();
                    NoteDatabase.instance.noteUI[noteNumber].SetActive(false);
                    NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = true;
                    noteOpen = false;
                }
            }
        }

        void OpenNote()
        {
            noteOpen = true;
            InteractImage.SetActive(false);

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
