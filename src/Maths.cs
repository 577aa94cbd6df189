/*
 * Static helpers for 2D angles, screen-to-world input positions and evaluating simple arithmetic
 * strings.
 */
using UnityEngine;
using System;

public static class Maths 
{		
		public static Vector2 FloatToVector2(float angle)
		{
			return (Quaternion.AngleAxis( angle, Vector3.forward ) * Vector3.up).normalized;			
		}

		public static float Vector2ToAngle( Vector2 v )
		{
			// Inverse of FloatToVector2, with 0 meaning up, wrapped to 0–360. For (-1,0): 180 - 90
			// + 360 = 450, which wraps to 90.
			return (float)((Mathf.Atan2(v.y,v.x) * (double)Mathf.Rad2Deg - 90.0 + 360.0) % 360.0);
		}
		public static Vector3 MouseToWorld(int zPlane)
		{
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		mousePosition.z = zPlane;
		return mousePosition;
		}
		public static Vector3 TouchToWorld(int zPlane)
		{
		// Reads only the first touch. With no touch it returns Vector3.zero.
		if (Input.touchCount > 0) {
			Vector3 touchPos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
			touchPos.z = zPlane;
			return touchPos;
		}
		return Vector3.zero;
		}

	/// <summary>
	/// Evaluates the specified expression.
	/// </summary>
	/// <returns>The evaluate.</returns>
	/// <param name="expression">Expression.</param>
	public static double Evaluate(string expression)
	{
		// Spaces go around +, - and *, and / and % become div and mod, forming an XPath number
		// expression evaluated against an empty document. For example, "6/2+1" becomes "6 div 2 +
		// 1" and gives 4.
		var xsltExpression =
			String.Format("number({0})",
				new System.Text.RegularExpressions.Regex(@"([\+\-\*])")
					.Replace(expression, " ${1} ")
					.Replace("/", " div ")
					.Replace("%", " mod "));

		return (double)new System.Xml.XPath.XPathDocument
		(new System.IO.StringReader("<r/>")).CreateNavigator().
			Evaluate(xsltExpression);
	}

}
