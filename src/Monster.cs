/*
 * Runs the monster chase. Once FuseInteract reports the fuse taken, each frame enables the
 * animator, opens the hole, shows a warning, lowers the ambience, enables the trigger collider and
 * schedules Run after waitDelay. When that collider touches the player, the attack plays, input
 * locks, the screen fades and playerDied is set, which stops movement and schedules destruction;
 * Dialogue_Objective can set the same flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class Monster : MonoBehaviour
    {

        [Header("Stats")]
        public float waitDelay;
        public float speed;
        public bool playerDied;

        [Header("References")]
        public GameObject monster;
        public Animator anim;
        public GameObject blackScreen;
        public GameObject holeBlock;
        public AudioSource caveAmbience;
        private bool warningShown;

        public static Monster instance;


        void Start()
        {
            instance = GetComponent<Monster>();
            // Kept off so the monster does not animate before the fuse is taken.
            anim.enabled = false;

        }

        void Update()
        {
            if (FuseInteract.instance.hasFuse == true)
            {
                anim.enabled = true;
                holeBlock.SetActive(false);
                Dialogue_Objective.instance.DialogueText.GetComponent<Text>().text = "What is that sound?! Oh no! I have to jump in the hole!";
                Dialogue_Objective.instance.ObjectiveText.GetComponent<Text>().text = "";
                // Guard so the warning fades in and the objective pop-up is scheduled only once
                // even though this block repeats each frame.
                if (!warningShown)
                {
                    Dialogue_Objective.instance.DialogueText.GetComponent<Animation>().Play("TextFadeIn");
                    Dialogue_Objective.instance.Invoke("Objective", 3.5f);
                    warningShown = true;
                }
                caveAmbience.volume = 0.5f;
                GetComponent<BoxCollider>().enabled = true;
                monster.SetActive(true);
                // Invoke is called every frame here, so after waitDelay seconds Run fires once per
                // frame and the monster moves steadily.
                Invoke("Run", waitDelay);
            }
            if (playerDied == true)
            {
                // This also repeats each frame; the first scheduled call, 2.3 s after the death,
                // destroys the object.
                Invoke("DestroyMonster", 2.3f);
            }
        }

        void Run()
        {
            if (playerDied == false)
            {
                // Moves toward negative x and z at a 2.2:1 ratio; with speed 4 at 60 fps
                // (deltaTime about 0.0167), x drops about 0.067 and z about 0.030 per call.
                this.transform.position = new Vector3(this.transform.position.x - speed * Time.deltaTime, this.transform.position.y, this.transform.position.z - (speed / 2.2f) * Time.deltaTime);
            }
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                if (playerDied == false)
                {
                    anim.Play("attck01");
                    NoteDatabase.instance.Player.GetComponent<FirstPersonController>().enabled = false;
                    blackScreen.GetComponent<Animation>().Play("ImageFadeIn");
                    GameAudioManager.instance.monsterscream02.Play();
                    GameAudioManager.instance.humanscream01.Play();
                }
                // Set even when already true, so later contacts skip the attack block.
                playerDied = true;
            }
        }

        void DestroyMonster()
        {
            Destroy(this.gameObject);
        }

    }
}
