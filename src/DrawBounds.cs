/*
 * Holds a bounds box and a gizmo colour as inspector fields, with no behaviour of its own.
 */
using UnityEngine;

public class DrawBounds : MonoBehaviour
{
	public Bounds bounds;

	public Color gizmoColorBase;
}
