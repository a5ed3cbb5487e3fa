// Stand-in for the Invector ragdoll (Ragdoll): no physics; ActivateRagdoll marks it active and
// prints that it was asked.
using UnityEngine;

namespace Invector.CharacterController
{
    public class Ragdoll : MonoBehaviour
    {
        public bool isActive;

        public void ActivateRagdoll()
        {
            isActive = true;
            Debug.Log("Ragdoll: ActivateRagdoll(" + gameObject.name + ")");
        }
    }
}
