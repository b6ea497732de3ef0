/*
 * Blends the line's colors halfway toward the camera background while the curve's start point has
 * z >= 0. It restores the plain colors when z drops below zero.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(ConnectingCurve))]
public class ConnectingCurveColorBgFader : MonoBehaviour
{
	public Color theStartColor = Color.black;
	public Color theEndColor = Color.black;

	private LineRenderer coloredLine;

	private bool isBg;

	private Transform startTransform;

	void Start ()
	{
		coloredLine = GetComponent<LineRenderer>();
		isBg = false;
		startTransform = GetComponent<ConnectingCurve>().startTransform;
	}

	void Update ()
	{
		if (startTransform.position.z >= 0) {
			// isBg makes each switch happen once rather than every frame. The background color is
			// read only at switch time.
			if (!isBg) {
				isBg = true;
				Color bgColor = Camera.main.backgroundColor;
				Color startC = new Color ((bgColor.r  + theStartColor.r) / 2, (bgColor.g + theStartColor.g) / 2, (bgColor.b + theStartColor.b) / 2);
				Color endC = new Color ((bgColor.r + theEndColor.r) / 2, (bgColor.g + theEndColor.g) / 2, (bgColor.b + theEndColor.b) / 2);
				coloredLine.SetColors (startC, endC);
			}
		} else {
			if (isBg) {
				isBg = false;
				coloredLine.SetColors (theStartColor, theEndColor);
			}
		}
	}
}
