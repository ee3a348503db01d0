/*
 * Stand-in for the line-drawing helper that GuiScript calls: it draws nothing and records the
 * line, from one point to the other, in the GUI listing.
 */
using UnityEngine;

public static class Drawing {
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width, bool antiAlias) {
		GUI.Record("line", new Rect(pointA.x, pointA.y, pointB.x - pointA.x, pointB.y - pointA.y), width + "px");
	}
}
