/*
 * Pins the byte layouts lib0 writes and reads: strings as a two-byte length, the characters and a
 * zero; low-byte-first 16-bit integers; eight-byte doubles; and length-prefixed byte blocks. Each
 * writer returns the offset just past what it wrote, which the tests compare against. The readers'
 * length limits are checked, and the last test reads a file while another stream holds it open.
 */
using System;
using IXRANEX;
using Xunit;

// The frame layouts that the I/O services (015) send and read through IXRANEX.lib0.
public class CodecTests
{
    readonly lib0 codec = new lib0();

    [Fact]
    public void StringIsLengthCharsAndZero()
    {
        byte[] buf = new byte[16];
        int next = codec.StringToBytes(buf, 1, "ab");
        // From offset 1: 2 length bytes, 2 characters and 1 zero, so the next offset is 1 + 5 = 6.
        Assert.Equal(6, next);
        Assert.Equal(new byte[] { 2, 0, 0x61, 0x62, 0 }, new ArraySegment<byte>(buf, 1, 5));
        Assert.Equal("ab", codec.BytesToString(buf, 1));
        Assert.Equal("ab", codec.BytesPickString(buf, 1));
        Assert.Equal(next, codec.SetName(new byte[16], 1, "ab"));
    }

    [Fact]
    public void ReadersRefuseLengthsOverTheirLimit()
    {
        byte[] buf = new byte[2000];
        codec.StringToBytes(buf, 0, new string('x', 129));
        // 129 characters are too many for BytesPickString, which gives empty, while BytesToString
        // still reads them.
        Assert.Equal("", codec.BytesPickString(buf, 0));
        Assert.Equal(129, codec.BytesToString(buf, 0).Length);
        // Overwrites the length with 1025, past what BytesToString accepts.
        codec.SetInt(buf, 0, 1025);
        Assert.Equal("", codec.BytesToString(buf, 0));
    }

    [Fact]
    public void Int16IsLowByteFirstAndKeepsOnlyLow16Bits()
    {
        byte[] buf = new byte[4];
        // 0x12345 keeps only 0x2345, written as 0x45 then 0x23, and the call returns offset 2.
        Assert.Equal(2, codec.SetInt(buf, 0, 0x12345));
        Assert.Equal(new byte[] { 0x45, 0x23 }, new ArraySegment<byte>(buf, 0, 2));
        codec.Int16ToBytes(buf, 2, (short)-2);
        Assert.Equal(new byte[] { 0xFE, 0xFF }, new ArraySegment<byte>(buf, 2, 2));
    }

    [Fact]
    public void DoublesTakeEightBytesEach()
    {
        byte[] buf = new byte[24];
        // From offset 3 two doubles take 16 bytes and end at 19.
        Assert.Equal(19, codec.SetDouble(buf, 3, new double[] { 1.5, -2.25 }, 2));
        Assert.Equal(1.5, BitConverter.ToDouble(buf, 3));
        Assert.Equal(-2.25, BitConverter.ToDouble(buf, 11));
        byte[] raw = new byte[8];
        // Two bytes become a length, the data and a trailing zero, ending at 5.
        Assert.Equal(5, codec.SetBytes(raw, 0, new byte[] { 9, 8 }, 2));
        Assert.Equal(new byte[] { 2, 0, 9, 8, 0 }, new ArraySegment<byte>(raw, 0, 5));
    }

    [Fact]
    public void FileBufferReadsAFileThatAnotherReaderHolds()
    {
        string path = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
        // This stream reads and shares reading only, so FileBuffer succeeds only if it opens the
        // file read-only and lets other readers share it.
        using (new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
            Assert.Equal(new byte[] { 1, 2, 3 }, codec.FileBuffer(path));
        System.IO.File.Delete(path);
    }
}
