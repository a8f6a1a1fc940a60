/*
 * Lets the player take the flashlight by hovering it within 1.5 units and pressing E, which sets
 * Flashlight.instance.hasFlashlight, shows a pickup notice in the shared objective label and
 * destroys the pickup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FlashlightPickup : MonoBehaviour
    {

        [Header("Stats")]
        public float TheDistance;
        public bool MouseOver;

        [Header("References")]
        public GameObject InteractImage;


        void Start()
        {

        }


        void Update()
        {
            TheDistance = PlayerDistance.DistanceFromTarget;

            // 1.5 units is the reach for this pickup, shorter than the 2 used by the elevator,
            // fuse and wrench.
            if (TheDistance > 1.5)
            {
                InteractImage.SetActive(false);
            }

            if (MouseOver && TheDistance <= 1.5)
            {
                InteractImage.SetActive(true);

                if (Input.GetKeyDown("e"))
                {
                    Dialogue_Objective.instance.ObjectiveText.GetComponent<Animation>().Play("TextFadeIn");
                    Dialogue_Objective.instance.ObjectiveText.GetComponent<Text>().text = "Acquired Flashlight. Press F to toggle it on and off";
                    Flashlight.instance.hasFlashlight = true;
                    // Destroying the object ends its Update, so the flashlight can be taken once.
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
