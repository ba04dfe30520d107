/*
 * Splits a raw magnetic-stripe buffer into three fixed 105-byte track buffers and reports success
 * as 0 or failure as -1. Divide3 clears the shared static buffers, then finds the '%' start marker
 * and the first three '?' markers in an ASCII copy of the data. It copies the byte spans between
 * those markers into Track1, Track2 and Track3. Because the buffers are static, each call
 * overwrites the results of the previous call.
 */
using System;

namespace ElleZa
{
    public class Divider
    {
        private static byte[] Track1 = new byte[105];
        private static byte[] Track2 = new byte[105];
        private static byte[] Track3 = new byte[105];
        /// <summary>
        /// Replaces zero bytes with spaces in the caller's array as well as in the returned string.
        /// </summary>
        private static String To_ASCII_Str_Null_2_space(byte[] bytes)
        {
            String StrBuffer = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                    bytes[i] = 0x20;

                StrBuffer += ((char)bytes[i]).ToString();
            }
            return StrBuffer;
        }
        
        /// <summary>
        /// Any exception gives -1. A missing marker makes IndexOf return -1 and can produce a
        /// negative length that Array.Copy rejects, and a span longer than 105 bytes also throws.
        /// </summary>
        public static int Divide3(byte[] MagData)
        {
            Array.Clear(Track1, 0, Track1.Length);
            Array.Clear(Track2, 0, Track2.Length);
            Array.Clear(Track3, 0, Track3.Length);

            try
            {
                String str = To_ASCII_Str_Null_2_space(MagData);
                int n1 = str.IndexOf("%");
                int n2 = str.IndexOf("?");
                int n3 = str.IndexOf("?", n2 + 1);
                int n4 = str.IndexOf("?", n3 + 1);
                int l1 = n2 - n1;
                int l2 = n3 - n2;
                int l3 = n4 - n3;
                // Track1 includes both the '%' and the first '?'. For "%AB?;12?" n1 is 0 and n2 is
                // 3, so l1 + 1 = 4 bytes "%AB?" are copied.
                Array.Copy(MagData, n1, Track1, 0, l1 + 1);
                // Track2 starts after the first '?' and runs through the second '?', so its l2
                // bytes end on that marker.
                Array.Copy(MagData, n2 + 1, Track2, 0, l2);
                Array.Copy(MagData, n3 + 1, Track3, 0, l3);
                // A second Track2 byte of 'N' is treated as a failed read.
                if (Track2[1] == 'N')
                {
                    return -1;
                }
                return 0;
            }
            catch
            {
                return -1;
            }
        }

    }
}
