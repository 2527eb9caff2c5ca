/*
 * Unpacks gzip data into a stream, byte array or string, optionally after a native pass that works
 * on the input array in place.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using ICSharpCode.SharpZipLib.GZip;

public static class ZipUtils
{
	[DllImport("klcrashhandler", EntryPoint = "decompressFast", CallingConvention = CallingConvention.Cdecl)]
    public static extern int decompressFast(IntPtr ar, int size);

	public static MemoryStream Decompress(byte[] data, int offset, int count)
	{
		// The input stream wraps the array without copying, and the result stream is left
		// positioned at its end.
		MemoryStream ms = new MemoryStream(data, offset, count, false);
		GZipInputStream gzi = new GZipInputStream(ms);
		MemoryStream res = new MemoryStream();
		byte[] buf = new byte[4096];

		while (true)
		{
			var size = gzi.Read(buf, 0, buf.Length);
			if (size == 0)
				break;
			
			res.Write(buf, 0, size);
		}
		
		return res;
    }
	public static byte[] Decompress(byte[] data)
	{
        var temp_ms = Decompress(data, 0, data.Length);
        // GetBuffer can be longer than the data written, so only Length bytes are copied.
        var out_buf = new byte[temp_ms.Length];
        Array.Copy(temp_ms.GetBuffer(), out_buf, temp_ms.Length);
        return out_buf;
	}
    public static string Decompress(byte[] data, System.Text.Encoding enc)
    {
        MemoryStream temp_ms = Decompress(data, 0, data.Length);
        return enc.GetString(temp_ms.GetBuffer(), 0, (int)temp_ms.Length);
    }
    //它会先用原生的解压再交给C#类库解压
    public static byte[] Decompress2(byte[] data)
	{
		return Decompress(DecompressFast(data));
	}
    //它会先用原生的解压再交给C#类库解压
    public static string Decompress2(byte[] data, System.Text.Encoding enc)
    {
        return Decompress(DecompressFast(data),enc);
	}
    public static byte[] DecompressFast(byte[] data)
	{
		// The array is pinned so the garbage collector cannot move it while native code uses its
		// address; the native return value is ignored and the same array is returned.
		var pinArray = GCHandle.Alloc(data, GCHandleType.Pinned);
        decompressFast(pinArray.AddrOfPinnedObject(), data.Length);
        pinArray.Free ();
        return data;

    }
}
