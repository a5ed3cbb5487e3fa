// Stand-in for the Invector third-person controller (ThirdPersonController): a plain component
// holding the aiming flag, the camera and the camera-switch button the scripts set.
using UnityEngine;

namespace Invector.CharacterController
{
    public class ThirdPersonController : MonoBehaviour
    {
        public bool aiming;
        public TPCamera tpCamera;
        public GameObject cameraSwitchBtn;
        public bool olDFollowCam;
    }
}
