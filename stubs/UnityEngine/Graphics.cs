// Stand-in for Unity's animation and rendering: Animator and Animation keep what is set (nothing
// plays), renderers and materials keep their settings (nothing is drawn), cameras project points,
// and a Texture2D encodes its pixels as a real PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2 }
	public enum TextureFormat { RGB24 = 3 }

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }

		internal override Component CloneFor(GameObject owner)
		{
			Animator a = (Animator)base.CloneFor(owner);
			a.bools = new Dictionary<string, bool>(bools);
			a.floats = new Dictionary<string, float>(floats);
			return a;
		}
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name creates a new state here. Unity returns null for a name with no
				// clip.
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { wrapMode = wrapMode };
				return s;
			}
		}
		/// <summary>
		/// IsPlaying stays true for the last cross-faded name until another is cross-faded. In
		/// Unity a clip set to Once stops playing at its end.
		/// </summary>
		public void CrossFade(string animation) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }

		internal override Component CloneFor(GameObject owner)
		{
			Animation a = (Animation)base.CloneFor(owner);
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	public class Texture : Object
	{
		internal int width, height;
	}

	public class Texture2D : Texture
	{
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// The screen is blank (black): the copied block is cleared.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
				for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
					pixels[(y * width + x) * 3] = pixels[(y * width + x) * 3 + 1] = pixels[(y * width + x) * 3 + 2] = 0;
		}
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, (uint)width);
			BigEndian(header, 4, (uint)height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, ~crc);
			s.Write(tail, 0, 4);
		}
	}

	public class Material
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color = Color.white;
		public Texture mainTexture;
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; offsets.TryGetValue(name, out v); return v; }

		internal Material Copy()
		{
			Material m = (Material)MemberwiseClone();
			m.offsets = new Dictionary<string, Vector2>(offsets);
			return m;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		internal override Component CloneFor(GameObject owner)
		{
			Renderer r = (Renderer)base.CloneFor(owner);
			r.materials = Array.ConvertAll(materials, m => m.Copy());
			return r;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>The camera on the object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.camera;
			}
		}

		/// <summary>Orthographic projection: the camera's view, orthographicSize high each way from
		/// its centre, fills its rect of the screen.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			// Every camera projects orthographically in this stub. Unity uses a perspective
			// projection for perspective cameras, which is the default.
			Vector3 p = transform.InverseTransformPoint(position);
			float pixelWidth = rect.width * Screen.width, pixelHeight = rect.height * Screen.height;
			float aspect = pixelWidth / pixelHeight;
			return new Vector3(
				rect.x * Screen.width + (p.x / (orthographicSize * aspect) * 0.5f + 0.5f) * pixelWidth,
				rect.y * Screen.height + (p.y / orthographicSize * 0.5f + 0.5f) * pixelHeight,
				p.z);
		}
	}
}
