// Stand-in for FinalIK's CCDIK solver (RootMotion.FinalIK; plain, no IK: the joints keep the angles the scene gives them).
namespace RootMotion.FinalIK
{
    public class CCDIK : UnityEngine.MonoBehaviour { }
}
