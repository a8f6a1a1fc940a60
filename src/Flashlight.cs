using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Once FlashlightPickup has given the flashlight, F turns its light on and off.
    /// </summary>
    public class Flashlight : MonoBehaviour
    {
        [Header("Stats")]
        public bool hasFlashlight;

        [Header("References")]
        public GameObject flashlight;

        public static Flashlight instance;

        void Start()
        {
            instance = GetComponent<Flashlight>();
        }

        void Update()
        {
            if (hasFlashlight == true && Input.GetKeyDown("f"))
            {
                flashlight.SetActive(!flashlight.activeSelf);
            }
        }
    }
}
