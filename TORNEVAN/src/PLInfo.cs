/*
 * Two internal enums name field positions, numbered from zero, for two layouts.
 */
namespace TORNEVAN
{
    internal enum PLEditFields
    {
        Id,
        FileNo,
        Volume,
        Blank
    }

    internal enum PLFields
    {
        Id,
        Name,
        Volume,
        EditLnk
    }
}
