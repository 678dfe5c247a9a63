/*
 * Before each cull, replaces the camera's near clip plane with the horizontal plane through the
 * plane transform, so the camera only draws what lies on the side the downward normal faces.
 * Boundary is a serializable pair of min and max corners.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}

public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public Matrix4x4 CalculateObliqueMatrix( Matrix4x4 projection, Vector4 clipPlane )
	{
		Vector4 q = projection.inverse * new Vector4(
			Mathf.Sign(clipPlane.x),
			Mathf.Sign(clipPlane.y),
			1.0F,
			1.0F
		);
		Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));
		// third row = clip plane - fourth row
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
		return projection;
	}

	void OnPreCull()
	{
		Matrix4x4 projection = GetComponent<Camera>().projectionMatrix;
		Matrix4x4 worldToCameraMatrix = GetComponent<Camera>().worldToCameraMatrix;
		Vector3 cpos = worldToCameraMatrix.MultiplyPoint(plane.position);
		Vector3 cnormal = worldToCameraMatrix.MultiplyVector(-Vector3.up).normalized;
		Vector4 cplane = cnormal;
		cplane.w = -Vector3.Dot(cnormal, cpos);
		GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix( projection, cplane );
	}
}
