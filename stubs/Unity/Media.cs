// Stand-in for Unity's media and rendering types (UnityEngine: AudioSource, Texture2D, MeshRenderer,
// MaterialPropertyBlock, BoxCollider, LayerMask): nothing plays or is drawn; they keep what the game sets on them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using StandIn;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}
		// Nothing is drawn, so the screen read back is blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A PNG of the texture's size; nothing is drawn, so every pixel is black.
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (DeflateStream deflate = new DeflateStream(raw, CompressionMode.Compress, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) deflate.Write(row, 0, row.Length);
			}
			// Adler-32 of all-zero data: a stays 1, b counts the bytes.
			uint a = 1, b = (uint)((long)(1 + width * 3) * height % 65521);
			MemoryStream zlib = new MemoryStream();
			zlib.WriteByte(0x78);
			zlib.WriteByte(0x9C);
			raw.WriteTo(zlib);
			writeInt(zlib, (b << 16) | a);

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			writeInt(header, (uint)width);
			writeInt(header, (uint)height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			writeChunk(png, "IHDR", header.ToArray());
			writeChunk(png, "IDAT", zlib.ToArray());
			writeChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void writeInt(Stream s, uint v)
		{
			s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v);
		}

		private static void writeChunk(Stream s, string type, byte[] data)
		{
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			writeInt(s, (uint)data.Length);
			s.Write(typeBytes, 0, 4);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { typeBytes, data }) {
				foreach (byte x in part) {
					crc ^= x;
					for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			writeInt(s, ~crc);
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
		public Vector3 center;
	}

	public static class LayerMask
	{
		/// <summary>
		/// Every name other than "UI" gives 0 in this stub. In Unity, the other built-in layers
		/// give their own numbers, and a name that is not defined gives -1.
		/// </summary>
		public static int NameToLayer(string layerName) { return layerName == "UI" ? 5 : 0; }
	}

	public class MaterialPropertyBlock
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { _values[name] = value; }
		public void SetColor(string name, Color value) { _values[name] = value; }
	}

	public class MeshRenderer : Component
	{
		private MaterialPropertyBlock _block = new MaterialPropertyBlock();
		/// <summary>
		/// The block passed in is left untouched, unlike Unity, which fills it with the values the
		/// renderer holds.
		/// </summary>
		public void GetPropertyBlock(MaterialPropertyBlock block) { }
		public void SetPropertyBlock(MaterialPropertyBlock block) { _block = block; }
	}
}
