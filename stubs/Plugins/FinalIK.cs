// Stand-in for FinalIK's CCDIK solver (RootMotion.FinalIK, an outside asset no registry serves). A plain IK, not FinalIK's
// iterative CCD: each LateUpdate it turns the chain this transform starts (base, its first child, that one's first child)
// so that the tip of two links reaches the target: the base toward the target (local x), the upper link raised to the
// target's distance and height (local y of the second joint) and the angle between the links by the law of cosines (local y
// of the third joint); angles in 0..360 as Unity reports them. Left out: joint limits, other joint axes (arm kinds 1 and 3).
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class CCDIK : MonoBehaviour
    {
        public Transform target;
        public float upperLength = 1f, lowerLength = 1f;

        void LateUpdate()
        {
            Vector3 offset = target.position - transform.position;
            float reach = Mathf.Sqrt(offset.x * offset.x + offset.z * offset.z);
            float distance = Mathf.Clamp(Mathf.Sqrt(reach * reach + offset.y * offset.y),
                Mathf.Abs(upperLength - lowerLength) + 0.0001f, upperLength + lowerLength);
            float between = Mathf.Acos(Mathf.Clamp((upperLength * upperLength + lowerLength * lowerLength - distance * distance) / (2f * upperLength * lowerLength), -1f, 1f));
            float raise = Mathf.Atan2(offset.y, reach) + Mathf.Acos(Mathf.Clamp((upperLength * upperLength + distance * distance - lowerLength * lowerLength) / (2f * upperLength * distance), -1f, 1f));
            Transform upper = transform.GetChild(0);
            transform.localEulerAngles = new Vector3(Degrees(Mathf.Atan2(offset.x, offset.z)), 0f, 0f);
            upper.localEulerAngles = new Vector3(0f, Degrees(raise), 0f);
            upper.GetChild(0).localEulerAngles = new Vector3(0f, Degrees(between), 0f);
        }

        static float Degrees(float radians)
        {
            return (radians * Mathf.Rad2Deg % 360f + 360f) % 360f;
        }
    }
}
