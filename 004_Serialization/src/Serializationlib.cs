/*
 * Reads and writes a binary layout in caller-supplied byte arrays: 16-bit lengths written low byte
 * first, strings as a length prefix plus one byte per char plus a trailing zero, 8-byte doubles,
 * and doubles narrowed to 16-bit integers. Each writer takes a start index and returns the index
 * just past its output, so calls chain by passing each result to the next. The caller must size
 * the buffer to fit.
 */
using System;
using System.IO;

namespace Serialization
{
    public class BinaryCodecBase
    {
        public string BytesToString(byte[] bytes, int start)
        {
            // The 16-bit length sits at start, and the characters begin at start+2.
            short strlen = BitConverter.ToInt16(bytes, start);

            if (strlen == 0) return "";
            // A length of zero or one above 1024 gives an empty string.
            if (strlen > 1024) return "";

            char[] cc = new char[strlen];
            // Each byte becomes one char, so only char values 0–255 survive a round trip.
            for (int i = 0; i < strlen; i++)
                cc[i] = (char)bytes[start + 2 + i];
            return new string(cc);
        }

        public int Int16ToBytes(byte[] buf, int index, Int16 n)
        {
            buf[index] = ((byte)(n & 0xFF));
            buf[index + 1] = ((byte)((n >> 8) & 0xFF));
            return index + 2;
        }

        public int StringToBytes(byte[] buf, int index, string name)
        {
            int len = name.Length;
            this.Int16ToBytes(buf, index, (Int16)len);
            for (int i = 0; i < len; i++)
            {
                // The cast keeps only the low 8 bits of each char.
                buf[index + 2 + i] = (byte)name[i];
            }
            // The trailing zero is not counted in the prefix, so "ab" takes 2+2+1=5 bytes and the
            // method returns index+5.
            buf[index + 2 + len] = 0;
            return index + len + 3;
        }

        /// <summary>
        /// Writes num doubles taken from v[start] onward, 8 bytes each, in BitConverter's byte
        /// order.
        /// </summary>
        public int DoubleToBytes(byte[] buf, int index, Double[] v, int start, int num)
        {
            for (int i = 0; i < num; i++)
            {
                byte[] fb = BitConverter.GetBytes(v[start+i]);
                for (int j = 0; j < 8; j++)
                {
                    buf[index + 8 * i + j] = fb[j];
                }
            }
            return index + 8 * num;
        }

        public int Int16ToBytes(byte[] buf, int index, double[] v, int start, int num)
        {
            for (int i = 0; i < num; i++)
            {
                // The cast drops the fraction, so 3.7 is stored as 3.
                Int16 n = (Int16)v[start + i];
                buf[index + 2*i] = ((byte)(n & 0xFF));
                buf[index + 2*i + 1] = ((byte)((n >> 8) & 0xFF));
            }
            return index + 2 * num;
        }

        public int BytesToBytes(byte[] buf, int index, byte[] v, int len)
        {
            // Same layout as StringToBytes, with the bytes copied as they are.
            this.Int16ToBytes(buf, index, (Int16)len);
            for (int i = 0; i < len; i++)
            {
                buf[index + 2 + i] = v[i];
            }
            buf[index + 2 + len] = 0;
            return index + len + 3;
        }

        public byte[] FileBuffer(string filename)
        {
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            // Reads the whole file into one array whose size is the stream length.
            int fl = (int)fs.Length;
            byte[] fb = new byte[fl];
            fs.Read(fb, 0, fl);
            fs.Close();
            return fb;
        }

        /// <summary>
        /// Only the low 16 bits of n are stored, so 70000 (0x11170) is written as 0x1170.
        /// </summary>
        public int SetInt(byte[] buf, int index, int n)
        {
            buf[index] = ((byte)(n & 0xFF));
            buf[index + 1] = ((byte)((n >> 8) & 0xFF));
            return index + 2;
        }

        public int SetName(byte[] buf, int index, string name)
        {
            int len = name.Length;
            this.SetInt(buf, index, len);
            for (int i = 0; i < len; i++)
            {
                buf[index + 2 + i] = (byte)name[i];
            }
            buf[index + 2 + len] = 0;
            return index + len + 3;
        }

        /// <summary>
        /// Same as DoubleToBytes with start fixed at 0.
        /// </summary>
        public int SetDouble(byte[] buf, int index, double[] v, int num)
        {
            for (int i = 0; i < num; i++)
            {
                byte[] fb = BitConverter.GetBytes(v[i]);
                for (int j = 0; j < 8; j++)
                {
                    buf[index + 8 * i + j] = fb[j];
                }
            }
            return index + 8 * num;
        }

        public int SetBytes(byte[] buf, int index, byte[] v, int len)
        {
            this.SetInt(buf, index, len);
            for (int i = 0; i < len; i++)
            {
                buf[index + 2 + i] = v[i];
            }
            buf[index + 2 + len] = 0;
            return index + len + 3;
        }

        public string BytesPickString(byte[] bytes, int start)
        {
            short strlen = BitConverter.ToInt16(bytes, start);
            // Uses a limit of 128; a zero length already yields an empty string.
            if (strlen > 128) return "";
            char[] cc = new char[strlen];
            for (int i = 0; i < strlen; i++)
                cc[i] = (char)bytes[start + 2 + i];
            return new string(cc);
        }

        public string BytesToString2(byte[] bytes, int len)
        {
            // Has no length prefix; it reads len bytes from the start of the array.
            if (len > 128) return "";
            char[] cc = new char[len];
            for (int i = 0; i < len; i++)
                cc[i] = (char)bytes[i];
            return new string(cc);
        }
    }

    /// <summary>
    /// Adds nothing to the base codec.
    /// </summary>
    public class DefaultBinaryCodec : BinaryCodecBase
    {
    }
}
