using System;
using System.Security;
using Microsoft.Win32;

namespace LicenseOptions
{
    public class LicenseOptionsHelper
    {
        /// <summary>
        /// Returns false on any read, hex or format error; uselocal and localspec are reset first,
        /// so callers see false and "" on every failure path.
        /// </summary>
        public static bool GetLicenseServerOptions(ref bool uselocal, ref string localspec)
        {
            RegistryKey rk = null;                          /* SW Reg Key */
            string rkstring = "";                           /* SW Reg Key (after reading) */
            int i1, value_length = 0;                       /* Misc. ints */
            byte[] value_bytes = null;                      /* Misc. bytes */
            int rkstring_length = 0, bytecounter = 0;       /* Used for reg key parsing */
            string temp1 = "";                              /* Used for string concatenation */

            uselocal = false;
            localspec = "";

            //ugly code to scamble up data in registry

            /* Open SW RK - if failure, return false */
            try
            {
                // Opened read-only; a missing key gives null rather than an exception, hence the
                // separate null check below.
                rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SOLLETIX\Automation Server System", false);
            }
            catch
            {
                return false;
            }

            if (rk == null)
            {
                return false;
            }

            /* Get SW RK string from reg - if failure, return false */
            try
            {
                // A missing value reads as "", which the length check then rejects.
                rkstring = (string)rk.GetValue("ServerRegionalSettings", "");
            }
            catch
            {
                rk.Close();
                return false;
            }

            /* Close SW RK */
            rk.Close();

            /* Length check - if 0, return false */
            if (rkstring.Length < 1)
            {
                return false;
            }

            /* Odd length check - if odd, return false */
            if ((rkstring.Length % 2) != 0)
            {
                return false;
            }

            // Two hex characters per byte, so "0A1B" becomes two bytes; odd lengths were already
            // rejected above.
            value_bytes = new byte[rkstring.Length / 2];

            /* Convert SW RK string from reg to a bytes */
            bytecounter = 0;
            for (i1 = 0; i1 < rkstring.Length; i1 = i1 + 2)
            {
                /* Convert SW RK string from reg to bytes - if failure, return false */
                try
                {
                    // The "0x" prefix is accepted by Convert.ToByte in base 16; a non-hex pair
                    // throws and fails the whole read.
                    value_bytes[bytecounter] = Convert.ToByte("0x" + rkstring.Substring(i1, 2), 16);
                }
                catch
                {
                    return false;
                }
                bytecounter++;
            }

            /* Unscramble data */
            for (i1 = 0; i1 < value_bytes.Length; i1++)
            {
                // The XOR key repeats every four bytes and must match the key in
                // SetLicenseServerOptions byte for byte, or stored values will no longer decode.
                if ((i1 % 4) == 0)
                {
                    value_bytes[i1] = (byte)(value_bytes[i1] ^ 40);
                }
                if ((i1 % 4) == 1)
                {
                    value_bytes[i1] = (byte)(value_bytes[i1] ^ 170);
                }
                if ((i1 % 4) == 2)
                {
                    value_bytes[i1] = (byte)(value_bytes[i1] ^ 126);
                }
                if ((i1 % 4) == 3)
                {
                    value_bytes[i1] = (byte)(value_bytes[i1] ^ 145);
                }
            }

            /* Parse out data length */
            value_length = (value_bytes[0] * 256) + (value_bytes[1]);

            /* Overflow check */
            if (value_length < 1)
            {
                // Length is the big-endian count in the first two bytes, e.g. bytes 0x00,0x05 give
                // 5; it counts the Y/N flag plus localspec, and zero means no flag at all.
                return false;
            }

            /* Overflow check */
            if (value_length > (value_bytes.Length - 2))
            {
                // The count may not run past the decoded bytes; anything after it is random
                // padding.
                return false;
            }

            /* Parse out uselocal  */
            temp1 = "";

            /* Get byte - if failure, return false */
            try
            {
                // Byte 2 holds the flag; decoding needs at least three bytes, which the checks
                // above guarantee.
                temp1 = temp1 + (char)Convert.ToChar(value_bytes[2]);
            }
            catch
            {
                return false;
            }

            /* Verify uselocal value to be Y or y or N or n - if not, return false */
            if ((temp1 != "Y") && (temp1 != "y") && (temp1 != "N") && (temp1 != "n"))
            {
                return false;
            }

            /* Uselocal value to be Y or y */
            if ((temp1 == "Y") || (temp1 == "y"))
            {
                uselocal = true;
            }

            /* Uselocal value to be N or n */
            if ((temp1 == "N") || (temp1 == "n"))
            {
                uselocal = false;
            }

            /* Parse out localspec  */
            temp1 = "";
            // Reads bytes 3 to value_length+1: the flag is byte 2, so localspec has value_length-1
            // characters.
            for (i1 = 3; i1 < value_length + 2; i1++)
            {
                /* Get byte - if failure, return false */
                try
                {
                    temp1 = temp1 + (char)Convert.ToChar(value_bytes[i1]);
                }
                catch
                {
                    return false;
                }
            }
            // Leading and trailing whitespace in the stored spec is dropped on read, so it does
            // not survive a round trip.
            temp1 = temp1.Trim();   /* Trim white space */

            localspec = temp1;

            /* Success */
            return true;
        }

        /// <summary>
        /// Stores a two-byte length, a Y/N flag, localspec as ASCII and 5 to 14 random padding
        /// bytes, XOR-scrambled and hex-encoded. The same input gives different stored strings on
        /// each call.
        /// </summary>
        public static bool SetLicenseServerOptions(bool uselocal, string localspec)
        {
            // Seeded from milliseconds, so the padding can repeat; it only varies the stored text.
            Random r = new Random(DateTime.Now.Millisecond);    /* Random number generator */
            byte[] ba1 = null;              /* Byte array - random bytes plus value */
            byte[] ba2 = null;              /* Byte array - value */
            int chars = 0, value_length = 0;/* Misc. ints */
            int i1;                         /* Misc. ints */
            string temp = "";               /* Used for string concatenation */
            string temp2 = "";              /* Used for string concatenation */
            RegistryKey rk = null;          /* SW Reg Key */

            /* Create local spec plus uselocal data value */
            if (uselocal == true)
            {
                temp = "Y" + localspec;
            }
            if (uselocal == false)
            {
                temp = "N" + localspec;
            }

            // The length excludes padding; only the low 16 bits are written, so a spec of 65535
            // characters or more will not read back.
            chars = temp.Length;   //length of the data

            // Random(10) gives 0 to 9, plus 5, so padding is 5 to 14 bytes; the 2 reserves the
            // length header. For "Yabc" this gives 4+2+5..14 = 11 to 20 bytes.
            value_length = chars + r.Next(10) + 5 + 2;   //data length plus random extra bytes plus plus data length bytes

            // The buffer is always larger than header plus data, so the copy below cannot overrun.
            ba1 = new byte[value_length]; // byte array that contains the two data length bytes, the data itself and random padding
            r.NextBytes(ba1);  //fill with random data

            //first two bytes - fill with data length
            ba1[0] = (byte)((chars & 0xFF00) >> 8);
            // Big-endian, matching the value_bytes[0]*256 + value_bytes[1] decode in
            // GetLicenseServerOptions.
            ba1[1] = (byte)(chars & 0xFF);

            //make byte arrays of string value - convert
            ba2 = System.Text.Encoding.ASCII.GetBytes(temp);

            //overlay string value
            Array.Copy(ba2, 0, ba1, 2, ba2.Length);

            //ugly code to scamble up data for registry
            for (i1 = 0; i1 < ba1.Length; i1++)
            {
                // Same four-byte key as the read side; XOR is its own inverse, so one table serves
                // both directions.
                if ((i1 % 4) == 0)
                {
                    ba1[i1] = (byte)(ba1[i1] ^ 40);
                }
                if ((i1 % 4) == 1)
                {
                    ba1[i1] = (byte)(ba1[i1] ^ 170);
                }
                if ((i1 % 4) == 2)
                {
                    ba1[i1] = (byte)(ba1[i1] ^ 126);
                }
                if ((i1 % 4) == 3)
                {
                    ba1[i1] = (byte)(ba1[i1] ^ 145);
                }
            }

            //turn bytes into hex string
            for (i1 = 0; i1 < ba1.Length; i1++)
            {
                // Uppercase two-digit hex gives an even-length string, which the read side
                // requires.
                temp2 = temp2 + ba1[i1].ToString("X2");
            }

            /* Open SW RK - if failure, return false */
            try
            {
                // Creates the key if it does not exist; writing under LocalMachine needs rights
                // the process may lack, and that case returns false.
                rk = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SOLLETIX\Automation Server System",
                                                        RegistryKeyPermissionCheck.Default, RegistryOptions.None);
            }
            catch
            {
                return false;
            }


            if (rk == null)
            {
                return false;
            }

            /* Set SW RK string in reg - if fail, return false */
            try
            {
                rk.SetValue("ServerRegionalSettings", temp2, RegistryValueKind.String);
            }
            catch
            {
                rk.Close();
                return false;
            }

            /* Close SW RK */
            rk.Close();

            /* Success */
            return true;
        }
    }
}
