using System.Text;

/// <summary>
/// Player tags: a player's number written with the letters and digits that cannot be misread
/// (no 0/O, 1/I/L), shortest form first, as players type them.
/// </summary>
public static class PlayerTagManager
{
    private const string Symbols = "23456789ABCDEFGHJKMNPQRSTUVWXYZ";

    public static string Encode(int id)
    {
        if (id < 0)
        {
            id = -id;
        }
        StringBuilder sb = new StringBuilder();
        do
        {
            sb.Insert(0, Symbols[id % Symbols.Length]);
            id /= Symbols.Length;
        }
        while (id > 0);
        return sb.ToString();
    }
}
