// Stand-in for the Xft weapon trail effect (XWeaponTrail): draws nothing; keeps the trail color
// the scripts set.
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : MonoBehaviour
    {
        public Color MyColor = Color.white;
    }
}
