using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Holds the player and one full-screen note image per NoteInteraction.noteNumber.
    /// </summary>
    public class NoteDatabase : MonoBehaviour
    {
        [Header("References")]
        public GameObject Player;
        public GameObject[] noteUI;

        public static NoteDatabase instance;

        void Start()
        {
            instance = GetComponent<NoteDatabase>();
        }
    }
}
