/*
 * Once the monster reports the player's death, this waits 8 seconds, then enables the hole
 * colliders and moves the player to startPos. It plays the black-screen wake animation and
 * re-enables movement 2.1 seconds later.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class Chapter2Transition : MonoBehaviour
    {
        [Header("Reference")]
        public GameObject player;
        public Transform startPos;
        public GameObject blackScreen;
        public GameObject holeColliders;
        bool playerAwake;

        void Start()
        {
			
        }

        // Update is called once per frame
        void Update()
        {
            if(Monster.instance.playerDied == true)
            {
                // A new call is scheduled every frame while playerDied stays true, so
                // StartChapter2 runs many times; the playerAwake guard lets only the first call
                // act.
                Invoke("StartChapter2", 8f);
            }
        }

        void StartChapter2()
        {
            if (playerAwake == false)
            {
                holeColliders.SetActive(true);
                player.transform.position = startPos.position;
                blackScreen.GetComponent<Animation>().Play("BlackScreenStartAnimation");
                Invoke("EnablePlayerMovement", 2.1f);
            }

            playerAwake = true;
        }

        void EnablePlayerMovement()
        {
            player.GetComponent<FirstPersonController>().enabled = true;
        }
    }
}
