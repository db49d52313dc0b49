/*
 * Loads one byte table from an embedded resource and serves typed reads from it by byte offset.
 * The static constructor finds the resource, passes its stream to TQ.C and keeps the returned
 * array in _data, which every reader then shares. ReadInt32, ReadInt64, ReadSingle and ReadDouble
 * decode fixed-size values at a given offset. ReadBlock copies a length-prefixed run of bytes into
 * a caller's array. The short-named methods only forward to these readers.
 */
using System;
using System.IO;
using System.Reflection;

namespace A {
internal sealed class VQ {
    /// <summary>
    /// Offsets into this array are byte positions, not item indexes, so consecutive ints sit four
    /// apart.
    /// </summary>
    internal static byte[] _data;

    static VQ()
    {
        if (_data == null) {
            // The resource name is kept as Base64 text and turned into a UTF-8 string before the
            // lookup.
            String resourceName = "QXNzZW1ibHktQ1NoYXJwJQ==";
            byte[] nameBytes = System.Convert.FromBase64String(resourceName);
            resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);

            Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);

            _data = TQ.C(97L, resourceStream);
        }
    }

    internal static int ReadInt32(int offset) {
        // BitConverter uses the machine's byte order, so a read at offset 8 takes bytes 8 to 11.
        return BitConverter.ToInt32(_data, offset);
    }
    internal static long ReadInt64(int offset) {
        return BitConverter.ToInt64(_data, offset);
    }
    internal static float ReadSingle(int offset) {
        return BitConverter.ToSingle(_data, offset);
    }
    internal static double ReadDouble(int offset) {
        return BitConverter.ToDouble(_data, offset);
    }

    // The names callers use for the reads above: VQ.C, VQ.cte and VQ.ctf in the letter files,
    // ConstantTable/Values/Const.Int and .Float in the readable ones.
    internal static int C(int offset) { return ReadInt32(offset); }
    internal static float cte(int offset) { return ReadSingle(offset); }
    internal static double ctf(int offset) { return ReadDouble(offset); }
    internal static int Int(int offset) { return ReadInt32(offset); }
    internal static float Float(int offset) { return ReadSingle(offset); }
    internal static void C(Array container, int position) { ReadBlock(container, position); }
    internal static void ReadBlock(Array container, int position) {
        int length = 0;
        // The top bits of the first byte choose the size of the length prefix: 0xxxxxxx is one
        // byte, 10xxxxxx is two and 11xxxxxx is four. For example, bytes 0x81 0x02 give (0x01 <<
        // 8) | 0x02 = 258, and the copy starts two bytes later.
        if ((_data[position] & 0x80) == 0) {
            length = _data[position];
            position++;
        } else if ((_data[position] & 0x40) == 0) {
            length =  (_data[position] & ~0x80) << 8;
            length |= _data[position + 1];
            position += 2;
        } else {
            length =  (_data[position] & ~0xC0) << 24;
            length |= _data[position + 1] << 16;
            length |= _data[position + 2] << 8;
            length |= _data[position + 3];
            position += 4;
        }
        // A zero length copies nothing. BlockCopy counts bytes, so the container must hold at
        // least length bytes.
        if (length < 1)
            return;
        Buffer.BlockCopy(_data, position, container, 0, length);
    }
}
}
