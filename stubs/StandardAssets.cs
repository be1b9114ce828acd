// Stand-in for the two Standard Assets scripts that PlayerManager names; here they only hold their
// settings and can be turned off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class NoiseAndScratches : MonoBehaviour
    {
        public float grainIntensityMin;
        public float grainIntensityMax;
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
    }
}
