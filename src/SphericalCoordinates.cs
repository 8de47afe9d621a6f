/*
 * Holds a point as a radius and two angles in radians and converts it to a Unity Vector3.
 * Elevation tilts from the XZ plane toward +Y.
 */
using UnityEngine;

public class SphericalCoordinates
{
	
	/// <summary>
	/// All three properties stay 0 here, so GetCartesianCoordinates returns the zero vector.
	/// </summary>
	public SphericalCoordinates()
	{
		
	}

	public SphericalCoordinates(float radius, float polar, float elevation)
	{
		Radius = radius;
		Polar = polar;
		Elevation = elevation;
	}

	public Vector3 GetCartesianCoordinates()
	{
		// The horizontal projection; Elevation 0 and Polar 0 give (Radius, 0, 0).
		float radiusCosElevation = Radius * Mathf.Cos(Elevation);
		return new Vector3(radiusCosElevation * Mathf.Cos(Polar), Radius * Mathf.Sin(Elevation), radiusCosElevation * Mathf.Sin(Polar));
	}
	
	public float Radius { get; set; }
	public float Polar { get; set; }
	public float Elevation{ get; set; }
	
}
