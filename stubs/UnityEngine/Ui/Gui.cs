// Stand-in for the Unity engine: GUIElement, GUITexture, GUIText, TextMesh and Camera. Nothing is drawn;
// HitTest and the camera's conversions are real geometry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAlignment { Left, Center, Right }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIElement : Behaviour
	{
		// The transform position is a viewport point (0..1), the lossy scale a fraction of the screen,
		// and the pixel inset is added in pixels around the centre.
		internal virtual Rect ScreenRect()
		{
			return PixelRect(new Rect(0f, 0f, 0f, 0f));
		}

		internal Rect PixelRect(Rect inset)
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float W = Screen.width, H = Screen.height;
			return new Rect(p.x * W - s.x * W * 0.5f + inset.x, p.y * H - s.y * H * 0.5f + inset.y,
				s.x * W + inset.width, s.y * H + inset.height);
		}

		// Purely geometric, as in Unity: neither enabled nor active is looked at.
		public bool HitTest(Vector3 screenPosition)
		{
			return ScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		internal override Rect ScreenRect() { return PixelRect(pixelInset); }
	}

	// Text has no measured size here, so a GUIText never hits.
	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public int fontSize { get; set; }

		internal override Rect ScreenRect() { return new Rect(0f, 0f, 0f, 0f); }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	// Conversions are those of an orthographic camera looking down its transform's forward axis.
	public class Camera : Behaviour
	{
		Rect viewport = new Rect(0f, 0f, 1f, 1f);
		float fixedAspect = -1f;

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.SceneObjects())
				{
					if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Rect rect { get { return viewport; } set { viewport = value; } }

		// The viewport in pixels, clipped to the screen.
		internal Rect pixelRect
		{
			get
			{
				float x0 = Mathf.Clamp01(viewport.xMin), x1 = Mathf.Clamp01(viewport.xMax);
				float y0 = Mathf.Clamp01(viewport.yMin), y1 = Mathf.Clamp01(viewport.yMax);
				return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
			}
		}

		public float aspect
		{
			get { if (fixedAspect > 0f) return fixedAspect; Rect r = pixelRect; return r.width / r.height; }
			set { fixedAspect = value; }
		}

		public void ResetAspect() { fixedAspect = -1f; }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Quaternion q = transform.rotation;
			float h = orthographicSize;
			return transform.position + q * Vector3.right * ((position.x - 0.5f) * 2f * h * aspect)
				+ q * Vector3.up * ((position.y - 0.5f) * 2f * h) + q * Vector3.forward * position.z;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Quaternion q = transform.rotation;
			Vector3 d = position - transform.position;
			float h = orthographicSize;
			return new Vector3(Vector3.Dot(d, q * Vector3.right) / (2f * h * aspect) + 0.5f,
				Vector3.Dot(d, q * Vector3.up) / (2f * h) + 0.5f, Vector3.Dot(d, q * Vector3.forward));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			v.z = nearClipPlane;
			return new Ray(ViewportToWorldPoint(v), transform.rotation * Vector3.forward);
		}
	}
}
