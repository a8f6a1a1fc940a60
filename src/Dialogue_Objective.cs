/*
 * Drives the story text: when the player's collider enters an object tagged "Trigger", that
 * object's name picks a dialogue line and an objective line, the trigger is destroyed, and a timed
 * pop-up follows. Objective fades the dialogue out and the objective in, then DestroyObjective
 * fades the objective out eight seconds later. The static instance lets the pickup and monster
 * scripts write to the same two text objects and schedule Objective themselves. Trigger6 ends the
 * run instead: black screen, Monster's playerDied flag, screams, then the controller is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class Dialogue_Objective : MonoBehaviour
    {

        /// <summary>
        /// Needs both a Text and an Animation with "TextFadeIn" and "TextFadeOut" clips; each
        /// branch below sets the text first and then plays the fade.
        /// </summary>
        public GameObject DialogueText;
        public GameObject ObjectiveText;
        public GameObject blackScreen;

        /// <summary>
        /// Set in Start to this component; the other scripts shown reach it only from Update or
        /// input handling.
        /// </summary>
        public static Dialogue_Objective instance;

        void Start()
        {
            instance = GetComponent<Dialogue_Objective>();

        }

        /// <summary>
        /// Each branch compares the exact object name, so a tagged trigger with any other name only
        /// produces the log line.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Trigger")
            {
                Debug.Log("Trigger");
                if (other.gameObject.name == "Trigger0")
                {
                    Debug.Log("Trigger0");
                    // Destroying the trigger lets each one fire once; the rest of the branch still
                    // runs this frame because Destroy takes effect at the end of the frame.
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "Where am I? I need to get out of here!";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "Chapter 1 - The endless cave";
                    // Example: Trigger0 shows the line at t=0, Objective runs at t=6 (dialogue
                    // out, chapter title in), and DestroyObjective fades the title out at t=14.
                    Invoke("Objective", 6f);
                }

                if (other.gameObject.name == "Trigger1")
                {
                    Debug.Log("Trigger1");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "Seems like there is a flashlight on that crate. That will be very helpful";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    // With the label cleared, the later Objective call still plays the pop-up
                    // sound and fade, over empty text.
                    ObjectiveText.GetComponent<Text>().text = "";
                    Invoke("Objective", 7f);
                }

                if (other.gameObject.name == "Trigger2")
                {
                    Debug.Log("Trigger2");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "What the heck? Is that a goat statue?";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "";
                    Invoke("Objective", 5f);
                }

                if (other.gameObject.name == "Trigger3")
                {
                    Debug.Log("Trigger3");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "Another elevator? How deep is this cave?";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "";
                    Invoke("Objective", 5f);
                }

                if (other.gameObject.name == "Trigger4")
                {
                    Debug.Log("Trigger4");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "What is that sound?";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "Objective : Investigate where the sound is coming from";
                    Invoke("Objective", 5f);
                }
                if (other.gameObject.name == "Trigger5")
                {
                    Debug.Log("Trigger5");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "Wait, is that a radio? I can hear human voices maybe there is a way to repair it.";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "Objective : Find a fuse for the radio";
                    Invoke("Objective", 5f);
                }
                if(other.gameObject.name == "Trigger6")
                {
                    Debug.Log("Trigger6");
                    Destroy(other.gameObject);
                    // The black screen is activated before its fade so the animation has an active
                    // object to play on.
                    blackScreen.SetActive(true);
                    blackScreen.GetComponent<Animation>().Play("ImageFadeIn");
                    // Setting this stops Monster.Run from moving it and makes Monster.Update
                    // schedule the monster's destruction.
                    Monster.instance.playerDied = true;
                    GameAudioManager.instance.humanscream02.Play();
                    GameAudioManager.instance.monsterscream01.Play();
                    // One second lets the screams and fade start before the first-person
                    // controller is switched off; no Objective is scheduled on this path.
                    Invoke("DisablePlayer", 1f);
                }
                if(other.gameObject.name == "Trigger7")
                {
                    Debug.Log("Trigger7");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "Ahh, What happened? I think I fell in the hole because of that creature. Seems like this elevator is broken." +
                    "I have to repair it to get back to the radio. I need to find a wrench";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "Chapter 2 - The great fall (Find a wrench to repair the elevator)";
                    Invoke("Objective", 10f);
                }
                if(other.gameObject.name == "Trigger8")
                {
                    Debug.Log("Trigger8");
                    Destroy(other.gameObject);
                    DialogueText.GetComponent<Text>().text = "Ok, now I have to get back to the radio and repair it. I hope this will work";
                    DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    ObjectiveText.GetComponent<Text>().text = "Objective : Repair the radio";
                    Invoke("Objective", 7f);
                }
            }
        }

        /// <summary>
        /// Public so other scripts can schedule it by name through Invoke on instance; it shows
        /// whatever ObjectiveText already holds.
        /// </summary>
        public void Objective()
        {
            GameAudioManager.instance.objectivepopupSFX.Play();
            ObjectiveText.SetActive(true);
            ObjectiveText.GetComponent<Animation>().Play("TextFadeIn");
            DialogueText.GetComponent<Animation>().Play("TextFadeOut");
            // Each call schedules its own fade-out, so overlapping calls each fade the label eight
            // seconds after they ran.
            Invoke("DestroyObjective", 8f);
        }

        void DestroyObjective()
        {
            // Only fades the label; the object stays active and is reused by the next pop-up.
            ObjectiveText.GetComponent<Animation>().Play("TextFadeOut");
        }

        void DisablePlayer()
        {
            // Reaches the player through NoteDatabase's Player reference, as the other scripts do.
            NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = false;
        }
    }
}
