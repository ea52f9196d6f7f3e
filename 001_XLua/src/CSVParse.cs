/*
 * SplitCsvGrid normalises line endings, drops blank lines, and splits each line with the
 * character-by-character state machine in SplitCsvLine. It then copies the rows into an array as
 * wide as the longest row. Example: "a,b\n\"x,y\"" gives a 2 by 2 grid where [0,1] is x,y and
 * [1,1] is null. Lines are split before quotes are read, so a quoted cell cannot span lines.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits CSV text into a grid of cells, indexed [column, row]. Quoted cells may hold commas and
/// doubled quotes; missing cells of short rows are null.
/// </summary>
public static class CSVParse
{
    public static string[,] SplitCsvGrid(string csvText)
    {
        List<List<string>> rows = new List<List<string>>();
        int width = 0;
        // Removing \r turns CRLF text into LF lines. Null text is treated as empty, giving a 0 by
        // 0 grid.
        foreach (string line in (csvText ?? string.Empty).Replace("\r", "").Split('\n'))
        {
            // Row indexes count only non-empty lines. A line of spaces or commas is still kept.
            if (line.Length == 0)
            {
                continue;
            }
            List<string> row = SplitCsvLine(line);
            rows.Add(row);
            width = System.Math.Max(width, row.Count);
        }
        string[,] grid = new string[width, rows.Count];
        for (int y = 0; y < rows.Count; y++)
        {
            for (int x = 0; x < rows[y].Count; x++)
            {
                grid[x, y] = rows[y][x];
            }
        }
        return grid;
    }

    private static List<string> SplitCsvLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                // Inside quotes a doubled quote adds one quote and skips its partner, so "a""b"
                // reads as a"b.
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
                else
                {
                    cell.Append(c);
                }
            }
            else if (c == '"')
            {
                // A quote only switches mode and is never stored. So ab"c,d"e reads as the single
                // cell abc,de.
                quoted = true;
            }
            else if (c == ',')
            {
                cells.Add(cell.ToString());
                cell.Length = 0;
            }
            else
            {
                cell.Append(c);
            }
        }
        // The last cell is always added, so a line always yields at least one cell and a trailing
        // comma adds an empty one.
        cells.Add(cell.ToString());
        return cells;
    }
}
