// Stand-in for the game engine (UnityEngine): renderers, colliders, cameras, particles and
// textures. No 3D scene is drawn: a collider carries the screen rect where its object appears,
// and a camera's picture is blank.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>Where the object appears on screen, in GUI space; set by the scene setup.</summary>
		public Rect screenRect;
	}

	public class Canvas : Behaviour { }

	public class ParticleSystem : Component
	{
		private bool playing;

		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}

	/// <summary>A ray from the camera through a screen point; it keeps the point.</summary>
	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>Hits the enabled collider of an active object whose screen rect holds the ray's point.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			Vector2 point = new Vector2(ray.origin.x, Screen.height - ray.origin.y);
			Collider collider = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>())
				.FirstOrDefault(c => c.enabled && c.screenRect.Contains(point));
			hit = new RaycastHit { transform = collider?.transform };
			return collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public RenderTexture targetTexture;

		public static Camera main => allCameras.FirstOrDefault(c => c.tag == "MainCamera");

		public static Camera[] allCameras =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).Where(c => c.enabled).ToArray();

		/// <summary>Draws nothing: there is no 3D scene.</summary>
		public void Render() { }

		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>The cameras draw nothing, so the pixels read stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		public void Apply() { }

		/// <summary>A PNG of the texture's size with its (blank) RGB pixels.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, width);
			WriteBigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			WriteChunk(png, "IHDR", header);
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) zlib.Write(row);
			}
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBigEndian(byte[] buffer, int at, int value)
		{
			for (int i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] field = new byte[4];
			WriteBigEndian(field, 0, data.Length);
			png.Write(field);
			byte[] typed = type.Select(c => (byte)c).Concat(data).ToArray();
			png.Write(typed);
			WriteBigEndian(field, 0, (int)Crc32(typed));
			png.Write(field);
		}

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}
	}

	public class RenderTexture : Object
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { }
	}
}
