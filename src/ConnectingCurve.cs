using UnityEngine;

/// <summary>
/// Draws a quadratic Bézier between two transforms, bowing the curve out to keep it near a set
/// length.
/// </summary>
public class ConnectingCurve : MonoBehaviour
{

	public LineRenderer lineRenderer;

	public Transform startTransform;
	public Transform endTransform;

	public Transform manualCenterCurveTransform; // if null, the curve center is offset from the straight line instead

	public int vertCount = 20;
	
	public Vector3 curveOffsetDir; // normalized locally
	public float length; // new length of line, > distance bw center and center extreme
	public float curveExaggeration = 1; // helps make sure hoop ends cross at correct angle

	void Start ()
	{
		lineRenderer.SetVertexCount(vertCount);
	}

	void Update ()
	{
		RenderLine();
	}

	private void RenderLine()
	{
		Vector3 startPos = startTransform.position;
		Vector3 endPos = endTransform.position;
		Vector3 centerCurvePos;
		if (manualCenterCurveTransform != null) {
			centerCurvePos = manualCenterCurveTransform.position;
		} else {
			// through point which is outside of default line
			Vector3 centerPos = new Vector3((startPos.x+endPos.x)/2, (startPos.y+endPos.y)/2, (startPos.z+endPos.z)/2); // center between to points along direct line
			// Example: length 5 with ends 3 apart pushes the control point 2 units out. Ends at or
			// beyond length give a straight line.
			float dist = Mathf.Max(0, length - Vector3.Distance(startPos, endPos)); // additional dist which maintains length total
			dist *= curveExaggeration; // exaggerate dist to help them cross correctly
			// curveOffsetDir is normalized first, so its magnitude is ignored.
			Vector3 localOffsetDir = transform.TransformDirection(curveOffsetDir.normalized); // make local direction
			centerCurvePos = centerPos + dist * localOffsetDir; // offset center of hoop from center for proper length
		}
		for (int i = 0; i < vertCount; i++) {
			// t runs from 0 to 1 inclusive so the end vertices sit on the transforms; vertCount
			// must be at least 2.
			float t = (float)i / (vertCount - 1);
			Vector3 pos = BezierPoint(t, startPos, endPos, centerCurvePos);
			lineRenderer.SetPosition(i, pos);
		}
	}

	/// <summary>
	/// At t = 0.5 the point is a quarter of each end plus half the control point.
	/// </summary>
	Vector3 BezierPoint(float aPercentage, Vector3 aStartPoint, Vector3 aEndPoint, Vector3 aCenterCurvePoint)
	{
		return Mathf.Pow(1-aPercentage, 2)*aStartPoint 
			 + 2*aPercentage*(1-aPercentage)*aCenterCurvePoint 
			 + Mathf.Pow(aPercentage, 2)*aEndPoint;
	}

}
