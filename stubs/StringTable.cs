// Stand-in for the program's own table of strings, which is hidden from a reader and not in
// these sources. It decodes nothing: an entry is shown as its number, so a label tells which
// entry it holds.
namespace EvolutionMailMigrator
{
    internal static class StringTable
    {
        public static string Get(int entry)
        {
            return entry.ToString();
        }
    }
}
