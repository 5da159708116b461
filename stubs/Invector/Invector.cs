// Stand-in for the Invector AI characters that GameManager lists: no member is called.
using UnityEngine;

namespace Invector.vCharacterController
{
    public class v_AICompanion : MonoBehaviour { }

    public class v_AIController : MonoBehaviour { }
}
