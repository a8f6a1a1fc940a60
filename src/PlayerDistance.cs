using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>
    /// Casts a ray forward from the player every frame and shares the distance to what it hits, which
    /// every pickup reads to decide whether the player is in range.
    /// </summary>
    public class PlayerDistance : MonoBehaviour
    {
        public static float DistanceFromTarget;

        void Update()
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.forward, out hit))
            {
                DistanceFromTarget = hit.distance;
            }
            else
            {
                // Looking at nothing is beyond every pickup's range, so no prompt stays up.
                DistanceFromTarget = float.MaxValue;
            }
        }
    }
}
