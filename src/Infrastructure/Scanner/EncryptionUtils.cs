/*
 * Shifts each character whose code lies in 48..122 by the given amount and wraps at the ends.
 * Other characters pass through unchanged, and a null value throws on ToCharArray.
 */
using System;

namespace RenreLia.Infrastructure.Scanner
{
    public class EncryptionUtils
    {
        public static string Caesar(string value, int shift)
        {
            char[] buffer = value.ToCharArray();            

            for (int i = 0; i < buffer.Length; i++)
            {                                
                if (Convert.ToInt32(buffer[i]) >= 48 && Convert.ToInt32(buffer[i]) <= 122)
                {
                    int shifted = Convert.ToInt32(buffer[i]) + shift;
                    // The range holds 75 codes, so one wrap of 75 suffices for small shifts. For
                    // example, 122 shifted by 1 gives 123, then 48; 48 shifted by -1 gives 47,
                    // then 122.
                    if (shifted > 122)
                    {
                        shifted -= 75;
                    }
                    else if(shifted < 48)
                    {
                        shifted += 75;
                    }
                    buffer[i] = Convert.ToChar(shifted);
                }
            }
            return new string(buffer);
        }
    }
}
