using UnityEngine;  
  
public class rotation : MonoBehaviour {  
  
    public Transform FirstEnd;  
    public Transform JointPoint;  
    public Transform SecondEnd;  

    void Start () {  
    }  

    /// <summary>
    /// Logs the signed bend at JointPoint every frame; all three transforms must be assigned.
    /// </summary>
    void Update () {  
        print(GetJointAngle(JointPoint.position, FirstEnd.position, SecondEnd.position));  
    }  

    /// <summary>
    /// Unsigned degrees between the arms: dot product over the product of arm lengths, then acos;
    /// ends (1,0,0) and (0,1,0) around the origin give acos 0 = 90.
    /// </summary>
    public float Angle (Vector3 jointPosition, Vector3 firstEnd, Vector3 secondEnd) {
        float x = firstEnd.x - jointPosition.x;  
        float y = firstEnd.y - jointPosition.y;  
        float z = firstEnd.z - jointPosition.z;  
          
        float x2 = secondEnd.x - jointPosition.x;  
        float y2 = secondEnd.y - jointPosition.y;  
        float z2 = secondEnd.z - jointPosition.z;  

        float xx = x * x2 + y * y2 + z * z2;  
        float x1 = Mathf.Sqrt(x * x + y * y + z * z);  
        float x3 = Mathf.Sqrt(x2 * x2 + y2 * y2 + z2 * z2);  
        float xeita = xx / (x1 * x3);  
        float rotationAngle = Mathf.Acos(xeita) * 180 / 3.1415927f;  

        return rotationAngle;  
    } 

    public float GetJointAngle (Vector3 jointPosition, Vector3 firstEnd, Vector3 secondEnd) {  
        float x = firstEnd.x - jointPosition.x;  
        float y = firstEnd.y - jointPosition.y;  
        float z = firstEnd.z - jointPosition.z;  
          
        float x2 = secondEnd.x - jointPosition.x;  
        float y2 = secondEnd.y - jointPosition.y;  
        float z2 = secondEnd.z - jointPosition.z;  
  
        Vector3 v1 = new Vector3(x, y, z);  
        Vector3 v2 = new Vector3(x2, y2, z2);  
  
        // Vector3.Angle returns 0 to 180, with no sign.
        float rotationAngle = Vector3.Angle(v1, v2);  
  
        Vector3 cross = Vector3.Cross(v1, v2);  
  
        // The sign comes only from the cross product's z, so bends are signed as seen along z.
        if (cross.z > 0) {
            rotationAngle *= -1;  
        }
  
        // Logs the arm offsets and the cross product on every call.
        print((firstEnd - jointPosition) + " ; " + (jointPosition - secondEnd) + " ; " + cross);  
  

        // Maps the arm angle to bend from straight: 180 becomes 0, 90 becomes ±90; exactly 0 takes
        // the else branch and gives -180.
        if (rotationAngle > 0)  
            rotationAngle = 180 - rotationAngle;  
        else  
            rotationAngle = -180 - rotationAngle;  
          
        return rotationAngle;  
    } 

}  
