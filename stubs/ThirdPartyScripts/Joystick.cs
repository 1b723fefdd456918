// Replacement of the Standard Assets (Mobile) Joystick script: position from a touch or held mouse inside its GUITexture, -1..1 from the centre.
using System;
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;

	void Update()
	{
		position = Vector2.zero;
		GUITexture gui = GetComponent<GUITexture>();
		if (gui == null)
			return;
		Rect r = gui.ScreenRect();
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch t = Input.GetTouch(i);
			if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && r.Contains(t.position))
			{
				position = Relative(r, t.position);
				return;
			}
		}
		Vector3 m = Input.mousePosition;
		if (Input.GetMouseButton(0) && r.Contains(m))
			position = Relative(r, new Vector2(m.x, m.y));
	}

	void OnDisable()
	{
		position = Vector2.zero;
	}

	static Vector2 Relative(Rect r, Vector2 p)
	{
		Vector2 c = r.center;
		return new Vector2(Mathf.Clamp((p.x - c.x) / (r.width * 0.5f), -1f, 1f), Mathf.Clamp((p.y - c.y) / (r.height * 0.5f), -1f, 1f));
	}
}
