// Stand-in for Standard Assets' FirstPersonController: the scripts only switch it on and off, and the
// host lets the player walk only while it is enabled.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}
