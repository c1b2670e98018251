namespace Invixium.Integration
{
    /// <summary>
    /// The 32-bit FNV-1a hash of a code text, one UTF-16 character at a time; PairResolver's
    /// entries are keyed by it.
    /// </summary>
    internal static class Fnv1aHasher
    {
        public static uint Hash(string text)
        {
            uint hash = 2166136261u;
            foreach (char c in text)
            {
                hash = unchecked((c ^ hash) * 16777619u);
            }
            return hash;
        }
    }
}
