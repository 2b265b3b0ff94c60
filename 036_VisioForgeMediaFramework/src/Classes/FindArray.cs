using System;

namespace VisioForge.MediaFramework.Classes
{
    /// <summary>
    /// Byte array search helpers.
    /// </summary>
    internal abstract class FindArray
    {
        /// <summary>
        /// Compares two arrays.
        /// </summary>
        /// <param name="array">The source array.</param>
        /// <param name="needle">The array to compare with.</param>
        /// <param name="startIndex">The starting index in the source array.</param>
        /// <returns>True if the needle matches the source array at the starting index.</returns>
        public static bool Compare(byte[] array, byte[] needle, int startIndex)
        {
            // No bounds check: the caller must ensure startIndex + needle.Length does not exceed
            // array.Length.
            int length = needle.Length;

            for (int i = 0, s = startIndex; i < length; i++, s++)
            {
                if (array[s] != needle[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the specified needle in array.
        /// </summary>
        /// <param name="array">The source array.</param>
        /// <param name="needle">The needle to find in array.</param>
        /// <param name="startIndex">The starting index to check.</param>
        /// <param name="sourceLength">Number of array elements to check.</param>
        /// <returns>-1, if needle is not found, otherwise index of first meet.</returns>
        public static int Find(byte[] array, byte[] needle, int startIndex, int sourceLength)
        {
            int length = needle.Length;
            int fj = 0, fi, max;

            // An empty needle makes needle[0] throw; a needle longer than the range returns -1 at
            // once.
            while (sourceLength >= length)
            {
                // Search window ends at the last index where a full needle still fits, e.g.
                // sourceLength 10 and needle length 3 give 8 candidate starts.
                fi = System.Array.IndexOf(array, needle[0], startIndex, sourceLength - length + 1);

                if (fi == -1)
                {
                    return -1;
                }

                fj = 0;

                for (int i = fi; fj < length; i++)
                {
                    if (array[i] != needle[fj])
                    {
                        break;
                    }

                    fj++;
                }

                if (fj == length)
                {
                    return fi;
                }

                // Moves the start one past the failed candidate and shrinks the range by the same
                // amount, e.g. start 4, hit at 6 gives max 3, next start 7.
                max = fi - startIndex + 1;
                sourceLength -= max;
                startIndex += max;
            }

            return -1;
        }
    }
}
