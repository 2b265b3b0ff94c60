using System;

namespace System
{
    /// <summary>
    /// Provides methods to handle bytes arrays
    /// </summary>
    internal static class ByteArrayUtils
    {
        /// <summary>
        /// Determines whether [is arrays equal] [the specified array1].
        /// </summary>
        /// <param name="array1">The array1.</param>
        /// <param name="array2">The array2.</param>
        /// <param name="startIndex">Start index of the sequence of elements to search for.</param>
        /// <returns>
        ///   <c>true</c> if [is arrays equal] [the specified array1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsArraysEqual(byte[] array1, byte[] array2, int startIndex)
        {
            // The caller must ensure array1 holds at least startIndex plus array2.Length bytes, or
            // indexing throws. An empty array2 returns true.
            int patternLength = array2.Length;
            
            for (int j = 0; j < patternLength; j++)
            {
                if (array1[startIndex] != array2[j])
                {
                    return false;
                }

                startIndex++;
            }

            return true;
        }

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the range of elements in the <see cref="Byte[]"/> array that starts at the specified index and contains 
        ///   the specified number of elements.
        /// </summary>
        /// <param name="array1">The array1.</param>
        /// <param name="array2">The array2.</param>
        /// <param name="startIndex">Start index of the sequence of elements to search for.</param>
        /// <param name="count">The count of comparable elements in both arrays.</param>
        /// <returns>The index of the (first) position of the specified array in the the specified byte[] array</returns>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentOutOfRangeException"/>
        public static int IndexOf(byte[] array1, byte[] array2, int startIndex, int count)
        {
            int candidateIndex;

            int patternLength = array2.Length;

            // Stops once the rest of the range is shorter than the pattern.
            while (count >= patternLength)
            {
                // Only positions where the whole pattern still fits in the range are searched. For
                // count 10 and a 3-byte pattern, the first 8 positions are candidates.
                candidateIndex = Array.IndexOf(array1, array2[0], startIndex, (count - patternLength) + 1);
                if (candidateIndex == -1)
                {
                    return -1;
                }

                int j = 0;
                int k = candidateIndex;
                // Stays within the range because the first-byte search left room for the full
                // pattern.
                while (j < patternLength)
                {
                    if (array1[k] != array2[j])
                        break;
                    j++;
                    k++;
                }

                if (j == patternLength)
                {
                    return candidateIndex;
                }
                else
                {
                    // Skips everything up to and including the failed match. With startIndex 2 and
                    // a miss at 5, count drops by 4 and the search resumes at 6.
                    count -= candidateIndex - startIndex + 1;
                    startIndex = candidateIndex + 1;
                }
            }

            return -1;
        }
    }
}
