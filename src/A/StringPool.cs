/*
 * UQ's static constructor loads a byte table once from an embedded resource, and Get returns
 * strings from it by byte offset. Each entry starts with a length prefix of one, two or four
 * bytes, chosen by its top bits, followed by that many bytes of UTF-16 text. ResourceStream.Read
 * skips a three-byte header and inverts every byte when a flag bit in the header is set.
 */
namespace A {
	internal sealed class UQ {
		internal static byte[] data;

		static UQ() {
			if (data == null) {
				string a = "QXNzZW1ibHktQ1NoYXJwJA==";
				byte[] b = System.Convert.FromBase64String(a);
				a = System.Text.Encoding.UTF8.GetString(b, 0, b.Length);
				System.IO.Stream g = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(a);
				data = ResourceStream.Read(97L, g);
			}
		}

		internal static string Get(int a) {
			int b = 0;
			// If the top bit is clear, the length is one byte. If the top bit is set and the next
			// is clear, the length is 14 bits over two bytes. If both are set, it is 30 bits over
			// four bytes. Example: 0x81 0x02 gives (0x01 << 8) | 0x02 = 258 bytes, which is 129
			// UTF-16 characters.
			if ((data[a] & 0x80) == 0) {
				b = data[a];
				++a;
			} else if ((data[a] & 0x40) == 0) {
				b = ((data[a] & ~0x80) << 8);
				b |= data[a + 1];
				a += 2;
			} else {
				b = ((data[a] & ~0xc0) << 24);
				b |= (data[a + 1] << 16);
				b |= (data[a + 2] << 8);
				b |= data[a + 3];
				a += 4;
			}
			// A zero length returns string.Empty without reading any text bytes.
			if (b < 1) {
				return (string.Empty);
			}
			string g = System.Text.Encoding.Unicode.GetString(data, a, b);
			return (g);
		}

		// The name callers use for Get: UQ.C in the letter files.
		internal static string C(int a) { return Get(a); }
	}

	internal sealed class ResourceStream {
		internal static byte[] Read(long a, System.IO.Stream b) {
			byte g = (byte) b.ReadByte();
			// The first header byte, inverted, holds the flags. The loop then skips two more
			// bytes, for r = 1 and r = 2.
			g = (byte) ~g;
			int r;
			for (r = 1; r < 3; ++r) {
				b.ReadByte();
			}
			byte[] t = new byte[b.Length - b.Position];
			b.Read(t, 0, t.Length);
			// When bit 0x20 of the flags is set, every byte of the data is inverted back.
			if ((g & 0x20) != 0) {
				for (int w = 0; w < t.Length; ++w) {
					t[w] = (byte) ~t[w];
				}
			}
			return (t);
		}

		// The name callers use for Read: TQ.C.
		internal static byte[] C(long a, System.IO.Stream b) { return Read(a, b); }
	}
}
