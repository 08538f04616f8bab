// Stand-in for the game engine's assets and media components (TextAsset, Texture2D, Animation, AudioSource) and the Android bridge; no device or art here.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; }
		public string text => new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd();
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Object
	{
		readonly byte[] rgb;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			rgb = new byte[width * height * 3];
		}

		public int width { get; }
		public int height { get; }

		// No screen here: reads a blank (black) frame.
		public void ReadPixels(Rect source, int destX, int destY) => Array.Clear(rgb);

		public void Apply()
		{
		}

		// A real PNG: 8-bit RGB, unfiltered rows, zlib-compressed.
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var ihdr = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(ihdr, width);
			BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), height);
			ihdr[8] = 8;
			ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			var pixels = new MemoryStream();
			using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				for (int y = 0; y < height; y++)
				{
					z.WriteByte(0);
					z.Write(rgb, y * width * 3, width * 3);
				}
			}
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}

		static uint[] crcTable;

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			BinaryPrimitives.WriteInt32BigEndian(head, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head);
			s.Write(data);
			var crc = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(crc, Crc(data, Crc(head.AsSpan(4), 0xFFFFFFFFu)) ^ 0xFFFFFFFFu);
			s.Write(crc);
		}

		static uint Crc(ReadOnlySpan<byte> bytes, uint c)
		{
			if (crcTable == null)
			{
				crcTable = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint k = n;
					for (int i = 0; i < 8; i++)
					{
						k = (k & 1) != 0 ? 0xEDB88320u ^ (k >> 1) : k >> 1;
					}
					crcTable[n] = k;
				}
			}
			foreach (byte b in bytes)
			{
				c = crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
			}
			return c;
		}
	}

	public class AnimationClip : Object
	{
		/// <summary>
		/// Every clip reports half a second here, while Unity takes the length from the clip's
		/// animation data.
		/// </summary>
		public float length = 0.5f;
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
	}

	// Animates nothing.
	public class Animation : Behaviour
	{
		[NonSerialized]
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip defaultClip;

		public AnimationClip clip
		{
			// Reading clip when none is set creates and keeps an empty clip here; Unity returns
			// null instead.
			get => defaultClip ??= new AnimationClip();
			set => defaultClip = value;
		}

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name creates and stores a new state here, whereas Unity's indexer
				// returns null.
				if (!states.TryGetValue(name, out AnimationState s))
				{
					states[name] = s = new AnimationState { name = name };
				}
				return s;
			}
		}

		public bool Play() => true;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public void Play()
		{
		}
	}

	// No Java VM here: calls do nothing and return default values.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args) => default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
