// Stand-in for the Unity Standard Assets touch pad (CrossPlatformInput.TouchPad): the scripts only
// show and hide its object, so it is an empty component.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class TouchPad : MonoBehaviour
    {
    }
}
