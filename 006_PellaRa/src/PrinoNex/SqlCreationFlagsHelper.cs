using System;

namespace PrinoNex
{
    /// <summary>
    /// Helper class for SQL Creation Flags.
    /// </summary>
    public class SqlCreationFlagsHelper
    {
        /// <summary>
        /// Tests a single flag.
        /// </summary>
        /// <param name="_flags">The flags to test the flag for</param>
        /// <param name="_flagTest">The flag to test</param>
        /// <returns>True if the flag to test is set in the flags. False if not.</returns>
        public static bool TestFlag(SqlCreationFlags _flags,
                                    SqlCreationFlags _flagTest)
        {
            // Every bit of _flagTest must be set. Passing a combined mask therefore asks whether
            // all of its flags are set, not any of them. Testing None always returns true, because
            // x & 0 == 0.
            return ((_flags & _flagTest) == _flagTest);
        }
    }
}
