/*
 * Lets the player pick up the fuse within two units by pressing E; hasFuse then becomes true and
 * is read every frame by Monster.Update through the static instance, which starts the monster
 * chase.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FuseInteract : MonoBehaviour
    {

        [Header("Stats")]
        public float TheDistance;
        public bool hasFuse;

        [Header("References")]
        public GameObject InteractImage;

        bool MouseOver;

        public static FuseInteract instance;

        void Start()
        {
            instance = GetComponent<FuseInteract>();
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
                    // Set before Destroy so the flag is in place when Monster next polls it; a
                    // monster scream plays at the moment of pickup.
                    hasFuse = true;
                    GameAudioManager.instance.monsterscream01.Play();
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
