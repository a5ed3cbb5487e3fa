// Stand-in for the Facebook Audience Network "AdChoices" badge (AudienceNetwork.AdChoices): an
// empty component; nothing is shown.
using UnityEngine;

namespace AudienceNetwork
{
    public class AdChoices : MonoBehaviour
    {
    }
}
