using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Set by Elevator and BrokenElevator during a ride; GamePauseMenu ignores Escape while it is true.
    /// </summary>
    public class ElevatorMoving : MonoBehaviour
    {
        public static bool ElevatorIsMoving;
    }
}
