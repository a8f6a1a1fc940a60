/*
 * Lets the player take the wrench within two units by pressing E, which sets hasWrench, activates
 * the Trigger8 object that Dialogue_Objective reacts to, and shows a dialogue line and an
 * objective through the shared instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class WrenchInteract : MonoBehaviour
    {

        [Header("Stats")]
        public float TheDistance;
        public bool hasWrench;

        [Header("References")]
        public GameObject InteractImage;
        public GameObject Trigger8;

        bool MouseOver;

        public static WrenchInteract instance;

        void Start()
        {
            instance = GetComponent<WrenchInteract>();
        }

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

                if (Input.GetKeyDown("e"))
                {
                    hasWrench = true;
                    // Once Trigger8 is active, its branch in Dialogue_Objective.OnTriggerEnter can
                    // fire when the player walks into it.
                    Trigger8.SetActive(true);
                    Dialogue_Objective.instance.DialogueText.GetComponent<Text>().text = "Great! Now I can repair the elevator and get to the radio.";
                    Dialogue_Objective.instance.DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    Dialogue_Objective.instance.ObjectiveText.GetComponent<Text>().text = "Repair the elevator";
                    // Scheduled on Dialogue_Objective and not on this object, because this object
                    // is destroyed on the next line and Unity cancels pending Invokes of a
                    // destroyed behaviour.
                    Dialogue_Objective.instance.Invoke("Objective", 4f);
                    Destroy(this.gameObject);
                }
            }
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
