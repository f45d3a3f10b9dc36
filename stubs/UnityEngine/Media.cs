// Stand-in for the Unity engine: WWW, WWWForm, Texture2D and sound, as src/ calls them. WWW finishes
// in its constructor: a path or file:// reads the file; http goes out through the http_proxy setting,
// so a stand-in server on 127.0.0.1 answers for the address that the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<string> fieldNames = new List<string>();
		readonly MemoryStream body = new MemoryStream();
		readonly string boundary = "----StubFormBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value)
		{
			Part(fieldName, string.Empty, Encoding.UTF8.GetBytes(value));
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			Part(fieldName, "; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream", contents);
		}

		void Part(string fieldName, string headers, byte[] contents)
		{
			Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fieldName + "\"" + headers + "\r\n\r\n");
			body.Write(contents, 0, contents.Length);
			Write("\r\n");
			fieldNames.Add(fieldName);
		}

		void Write(string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			body.Write(bytes, 0, bytes.Length);
		}

		internal string contentType
		{
			get { return "multipart/form-data; boundary=" + boundary; }
		}

		internal byte[] data
		{
			get
			{
				byte[] end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
				byte[] all = new byte[body.Length + end.Length];
				Array.Copy(body.ToArray(), all, body.Length);
				Array.Copy(end, 0, all, body.Length, end.Length);
				return all;
			}
		}
	}

	public class WWW
	{
		public byte[] bytes { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
					bytes = Request(url, form);
				else
					bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
			}
			catch (Exception e)
			{
				bytes = new byte[0];
				error = e.Message;
			}
		}

		static byte[] Request(string url, WWWForm form)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			request.Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy);
			request.Timeout = 5000;
			if (form != null)
			{
				byte[] data = form.data;
				request.Method = "POST";
				request.ContentType = form.contentType;
				request.ContentLength = data.Length;
				using (Stream stream = request.GetRequestStream())
					stream.Write(data, 0, data.Length);
			}
			using (WebResponse response = request.GetResponse())
			using (MemoryStream memory = new MemoryStream())
			{
				response.GetResponseStream().CopyTo(memory);
				return memory.ToArray();
			}
		}

		public bool isDone
		{
			get { return true; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get { return new Texture2D(1, 1, TextureFormat.RGB24, false); }
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	/// <summary>
	/// There is no renderer: ReadPixels leaves the texture blank, EncodeToPNG writes a real PNG of it.
	/// </summary>
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			Engine.assets.Add(this);
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			byte[] row = new byte[1 + width * 3];
			for (int y = 0; y < height; y++)
				raw.Write(row, 0, row.Length);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", Zlib(raw.ToArray()));
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] Zlib(byte[] data)
		{
			MemoryStream output = new MemoryStream();
			output.WriteByte(0x78);
			output.WriteByte(0x9C);
			using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress, true))
				deflate.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte value in data)
			{
				a = (a + value) % 65521;
				b = (b + a) % 65521;
			}
			WriteInt(output, (int)((b << 16) | a));
			return output.ToArray();
		}

		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] typeBytes = Encoding.ASCII.GetBytes(type);
			WriteInt(png, data.Length);
			png.Write(typeBytes, 0, 4);
			png.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { typeBytes, data })
			{
				foreach (byte value in part)
				{
					crc ^= value;
					for (int k = 0; k < 8; k++)
						crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			WriteInt(png, (int)~crc);
		}

		static void WriteInt(Stream stream, int value)
		{
			stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && !AudioListener.pause)
				Debug.Log("Sound " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}
}
