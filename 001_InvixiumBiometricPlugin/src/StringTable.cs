// The plug-in's hidden strings (log texts, labels, lookup keys) are not in this repository.
// StringTable decodes nothing and holds no text in their place: each call returns a neutral
// marker made from the id only.
internal static class StringTable
{
    public static string ReadString(int id) => "#" + id;

    public static string Get(int id) => "#" + id;
}
