// Stand-in for Realistic Car Controller's car controller: only the figures that Garage reads for its bars.
public class RCCCarControllerV2 : UnityEngine.MonoBehaviour
{
	public float maxspeed;
	public float steerAngle;
}
