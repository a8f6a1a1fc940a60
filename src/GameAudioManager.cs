/*
 * Gathers the game's seven sound sources in one component. Other scripts reach it through the
 * static instance, which Start sets, so instance is null until this component's Start has run.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// The sounds that the scripts play.
    /// </summary>
    public class GameAudioManager : MonoBehaviour
    {
        [Header("Sounds")]
        public AudioSource elevatorSFX;
        public AudioSource humanscream01;
        public AudioSource humanscream02;
        public AudioSource monsterscream01;
        public AudioSource monsterscream02;
        public AudioSource objectivepopupSFX;
        public AudioSource pageTurnSFX;

        public static GameAudioManager instance;

        void Start()
        {
            instance = GetComponent<GameAudioManager>();
        }
    }
}
