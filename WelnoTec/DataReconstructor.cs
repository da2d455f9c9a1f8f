/*
 * Builds and reads session IDs that carry an integer key, and encrypts and decrypts byte blocks
 * with DES. The 8-byte DES key is derived from that integer, and a fixed IV is used.
 * CreateSessionID and KeyFromSessionID are inverses for the key part, so a recovered key can be
 * passed to Encrypt and Decrypt. Encrypt prefixes the plaintext with its length, and Decrypt uses
 * that prefix to return exactly the original bytes. Both reuse per-instance work buffers that grow
 * to fit larger data and never shrink.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace WelnoTec
{
    public class DataReconstructor : ThreadBase
{
    #region Private Variables...

    // ENCRYPTION RELATED...

    private DES prvEncrypt = new DESCryptoServiceProvider();
    private byte[] prvStaticDESIV = new byte[] { 35, 161, 170, 0, 148, 103, 178, 31 };
    private byte[] prvDataBuffer_E = new byte[2048];
    private byte[] prvDataBuffer_D = new byte[2048];

    #endregion

    #region Constructors and Misc...

    public DataReconstructor()
    {
        // ANSI X9.23 padding fills the last 8-byte block with zeros and a final count byte, and
        // adds a whole block when the data already ends on a block boundary.
        prvEncrypt.Padding = PaddingMode.ANSIX923;
    }

    #endregion Constructors and Misc...

    #region Session IDs...

    /// <summary>
    /// Appends the key in big-endian order to a random 16-byte GUID and Base64-encodes the result,
    /// so 20 bytes give a 28-character string. Example: key 258 appends bytes 0, 0, 1, 2.
    /// </summary>
    public string CreateSessionID(int key)
    {
        byte[] idnum = Guid.NewGuid().ToByteArray();
        byte[] keybuf = null;
        keybuf = new byte[idnum.Length + 4];
        Array.Copy(idnum, keybuf, idnum.Length);
        keybuf[idnum.Length] = (byte)((key & 0xff000000) >> 24);
        keybuf[idnum.Length + 1] = (byte)((key & 0x00ff0000) >> 16);
        keybuf[idnum.Length + 2] = (byte)((key & 0x0000ff00) >> 8);
        keybuf[idnum.Length + 3] = (byte)((key & 0x000000ff));
        return Convert.ToBase64String(keybuf);
    }

    public bool KeyFromSessionID(string sessionid, ref int key)
    {
        string str = "";
        byte[] keybuf = null;
        key = -1;
        if (sessionid == null)
        {
            return false;
        }
        if (sessionid.Trim() == "")
        {
            return false;
        }
        str = sessionid.Trim();
        try
        {
            // Invalid Base64 yields false with key left at -1.
            keybuf = Convert.FromBase64CharArray(str.ToCharArray(), 0, str.Length);
        }
        catch (FormatException)
        {
            return false;
        }
        // Needs at least the 16 GUID bytes and the 4 key bytes.
        if (keybuf.Length < 20)
        {
            return false;
        }
        // Rebuilds the key big-endian from bytes 16 to 19. A first byte of 128 or more gives a
        // negative key, which Encrypt and Decrypt reject.
        key = (keybuf[16] << 24);
        key = key + (keybuf[17] << 16);
        key = key + (keybuf[18] << 8);
        key = key + (keybuf[19]);
        return true;
    }

    #endregion Session IDs...

    #region Encrypt and Decrypt...

    /// <summary>
    /// Returns null for a negative key, null or empty data, or a size outside 1 to data.Length.
    /// Otherwise returns the ciphertext of the first size bytes.
    /// </summary>
    public byte[] Encrypt(int key, byte[] data, int size)
    {
        byte[] keybuf = new byte[8];
        byte[] cryptedbuf = null;
        CryptoStream cryptStream = null;
        MemoryStream stream = null;
        ICryptoTransform encryptor = null;
        if (key < 0)
        {
            return null;
        }
        if (data == null)
        {
            return null;
        }
        if (data.Length < 1)
        {
            return null;
        }
        if (size < 1)
        {
            return null;
        }
        if (size > data.Length)
        {
            return null;
        }
        // The key bytes take the odd positions of the DES key, most significant first, with fixed
        // bytes between them. Decrypt builds the same layout and must stay in step with this.
        keybuf[0] = 52;
        keybuf[1] = (byte)((key & 0xff000000) >> 24);
        keybuf[2] = 17;
        keybuf[3] = (byte)((key & 0x00ff0000) >> 16);
        keybuf[4] = 213;
        keybuf[5] = (byte)((key & 0x0000ff00) >> 8);
        keybuf[6] = 8;
        keybuf[7] = (byte)((key & 0x000000ff));
        if (size + 4 > prvDataBuffer_E.Length)
        {
            prvDataBuffer_E = new byte[size + 4];
        }
        // A 4-byte big-endian size header precedes the data. Example: size 10 makes 14 plaintext
        // bytes, padded to 16 bytes of ciphertext; size 4 makes 8 bytes, also padded to 16.
        prvDataBuffer_E[0] = (byte)((size & 0xff000000) >> 24);
        prvDataBuffer_E[1] = (byte)((size & 0x00ff0000) >> 16);
        prvDataBuffer_E[2] = (byte)((size & 0x0000ff00) >> 8);
        prvDataBuffer_E[3] = (byte)((size & 0x000000ff));
        Array.Copy(data, 0, prvDataBuffer_E, 4, size);
        encryptor = prvEncrypt.CreateEncryptor(keybuf, prvStaticDESIV);
        stream = new MemoryStream();
        cryptStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write);
        stream.Position = 0;
        cryptStream.Write(prvDataBuffer_E, 0, size + 4);
        // Flushing writes the padded final block; without it the last block would be missing from
        // the stream.
        cryptStream.FlushFinalBlock();
        stream.Position = 0;
        cryptedbuf = new byte[stream.Length];
        stream.Read(cryptedbuf, 0, cryptedbuf.Length);
        cryptStream.Close();
        stream.Close();
        return cryptedbuf;
    }

    /// <summary>
    /// Treats the first size bytes of data as ciphertext and returns the payload once padding and
    /// the length header are removed. Returns null on the same argument checks as Encrypt, or when
    /// the decrypted result is too short.
    /// </summary>
    public byte[] Decrypt(int key, byte[] data, int size)
    {
        byte[] keybuf = new byte[8];
        byte[] cryptedbuf = null;
        CryptoStream cryptStream = null;
        MemoryStream stream = null;
        ICryptoTransform decryptor = null;
        int length = 0;
        if (key < 0)
        {
            return null;
        }
        if (data == null)
        {
            return null;
        }
        if (data.Length < 1)
        {
            return null;
        }
        if (size < 1)
        {
            return null;
        }
        if (size > data.Length)
        {
            return null;
        }
        keybuf[0] = 52;
        keybuf[1] = (byte)((key & 0xff000000) >> 24);
        keybuf[2] = 17;
        keybuf[3] = (byte)((key & 0x00ff0000) >> 16);
        keybuf[4] = 213;
        keybuf[5] = (byte)((key & 0x0000ff00) >> 8);
        keybuf[6] = 8;
        keybuf[7] = (byte)((key & 0x000000ff));
        decryptor = prvEncrypt.CreateDecryptor(keybuf, prvStaticDESIV);
        stream = new MemoryStream();
        cryptStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Write);
        stream.Position = 0;
        cryptStream.Write(data, 0, size);
        // Completes decryption and strips the padding, so stream.Length is the header plus
        // payload.
        cryptStream.FlushFinalBlock();
        length = (int)stream.Length;
        if (length < 4)
        {
            return null;
        }
        if (length > prvDataBuffer_D.Length)
        {
            prvDataBuffer_D = new byte[length];
        }
        stream.Position = 0;
        stream.Read(prvDataBuffer_D, 0, length);
        // Reads back the big-endian length written by Encrypt and returns only that many bytes,
        // dropping anything beyond it.
        length = prvDataBuffer_D[0] << 24;
        length += prvDataBuffer_D[1] << 16;
        length += prvDataBuffer_D[2] << 8;
        length += prvDataBuffer_D[3];
        if (length < 1)
        {
            return null;
        }
        cryptedbuf = new byte[length];
        Array.Copy(prvDataBuffer_D, 4, cryptedbuf, 0, length);
        cryptStream.Close();
        stream.Close();
        return cryptedbuf;
    }

    #endregion Encrypt and Decrypt...
}
}
