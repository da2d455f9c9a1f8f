/*
 * A fixed-size circular byte queue. Add writes at the head and the Get methods read from the tail,
 * with both wrapping at the end of the array. prvLength counts the unread bytes. Multi-byte reads
 * take bytes in big-endian order, most significant first.
 */
using System;

namespace WelnoTec
{
    class ECHRingBuffer
{
    byte[] prvBuffer;
    /// <summary>
    /// prvHead is the next write position and prvTail the next read position.
    /// </summary>
    int prvHead;
    int prvTail;
    int prvLength;

    public ECHRingBuffer(int size)
    {
        // Sizes below 3 fall back to a 1024-byte buffer.
        if (size < 3)
        {
            prvBuffer = new byte[1024];
        }
        else
        {
            prvBuffer = new byte[size];
        }
    }

    public Int32 BytesAvailable
    {
        get { return prvLength; }
    }

    public void Clear()
    {
        prvHead = 0;
        prvTail = 0;
        prvLength = 0;
    }

    public bool Add(byte[] data)
    {
        return Add(data, data.Length);
    }

    /// <summary>
    /// Copies the first size bytes of data. Null or empty arrays and sizes outside 1 to data.Length
    /// return false before anything is written.
    /// </summary>
    public bool Add(byte[] data, int size)
    {
        bool overflowed = false;
        if (data == null)
        {
            return false;
        }
        if (data.Length < 1)
        {
            return false;
        }
        if (size < 1)
        {
            return false;
        }
        if (size > data.Length)
        {
            return false;
        }
        for (int i = 0; i < size; i++)
        {
            prvBuffer[prvHead] = data[i];
            prvHead = prvHead + 1;
            if (prvHead >= prvBuffer.Length)
            {
                prvHead = 0;
            }
            prvLength = prvLength + 1;
            // When the head catches the tail, the unread count resets to zero and the call returns
            // false after writing the rest. Example: with a 4-byte buffer and an empty queue,
            // adding 4 bytes brings the head back to the tail and leaves BytesAvailable at 0.
            if (prvHead == prvTail)
            {
                prvLength = 0;
                overflowed = true;
            }
        }
        if (overflowed == true)
        { 
            return false; 
        }
        return true;
    }

    /// <summary>
    /// Returns false and leaves ret unchanged when nothing is unread.
    /// </summary>
    public bool GetByte(ref byte ret)
    {
        if (prvLength < 1)
        {
            return false;
        }
        ret = prvBuffer[prvTail];
        prvTail++;
        if (prvTail >= prvBuffer.Length)
        {
            prvTail = 0;
        }
        prvLength--;
        return true;
    }

    public bool GetUInt16(ref UInt16 ret)
    {
        if (prvHead == prvTail)
        {
            return false;
        }
        if (prvLength < 2)
        {
            return false;
        }
        // The first byte is the high byte, so 0x12 then 0x34 gives 0x1234.
        ret = (UInt16)(prvBuffer[prvTail] << 8);
        prvTail++;
        if (prvTail >= prvBuffer.Length)
        {
            prvTail = 0;
        }
        prvLength--;
        ret = (UInt16)(ret + prvBuffer[prvTail]);
        prvTail++;
        if (prvTail >= prvBuffer.Length)
        {
            prvTail = 0;
        }
        prvLength--;
        return true;
    }

    /// <summary>
    /// Needs four unread bytes; with fewer it returns false and consumes none. Bytes 1, 2, 3, 4
    /// give 0x01020304.
    /// </summary>
    public bool GetUInt32(ref UInt32 ret)
    {
        int count = 0;
        int shift = 24;
        if (prvLength < 4)
        {
            return false;
        }
        ret = 0;
        for (count = 0; count < 4; count++)
        {
            if (shift > 0)
            {
                ret = ret + ((UInt32)prvBuffer[prvTail] << shift);
            }
            else
            {
                ret = ret + prvBuffer[prvTail];
            }
            prvTail++;
            if (prvTail >= prvBuffer.Length)
            {
                prvTail = 0;
            }
            prvLength--;
            shift = shift - 8;
        }
        return true;
    }

    /// <summary>
    /// Reads up to size bytes into ret from index 0 and sets size to the count read, which may be
    /// 0. Returns false only for invalid arguments.
    /// </summary>
    public bool GetBytes(byte[] ret, ref Int32 size)
    {
        int count = 0;
        int index = 0;
        if (ret == null)
        {
            return false;
        }
        if (ret.Length < 1)
        {
            return false;
        }
        if (size < 1)
        {
            return false;
        }
        if (size > ret.Length)
        {
            return false;
        }
        for (count = 0; count < size; count++)
        {
            if (prvLength < 1)
            {
                break;
            }
            ret[index] = prvBuffer[prvTail];
            prvTail++;
            if (prvTail >= prvBuffer.Length)
            {
                prvTail = 0;
            }
            index++;
            prvLength--;
        }
        size = index;
        return true;
    }
}
}
