// The one generic writer of the project's data: turns a readable source (typed columns) into the
// binary form that the game reads, for the config tables under Assets/Bundles and for the server
// stand-in's reply files. It knows no table; the source names the type of every column.
//
// Source format:
//   # comment
//   @ i32:Idx  utf:Name  i32[]:Items        a header: the types of the columns of the rows below it
//   1 <TAB> 勇者 <TAB> 1,2,3                  a row: one value per column, separated by TABs
// A file may hold several headers; each applies to the rows after it. Types:
//   u8 i8 bool i16 u16 i32 i64 f32 f64     little-endian numbers (bool: 0/1 or true/false)
//   utf                                     u16 LE byte count, then UTF-8 (NetUtils.ReadUTF)
//   butf                                    u8 byte count, then UTF-8 (NetUtils.ReadByteUTF)
//                                           (in both, \n in the cell stands for a line break)
//   T[]                                     u8 count, then that many T; values separated by ','
//                                           ('|' for utf[]); an empty cell is count 0
// As a table (Init's form) the rows are preceded by their Int16 count.
using System;
using System.Globalization;
using System.IO;
using System.Text;

public static class DataWriter
{
    public static byte[] Write(string source, bool table)
    {
        MemoryStream body = new MemoryStream();
        BinaryWriter w = new BinaryWriter(body);
        string[] types = null;
        short rows = 0;
        int lineNo = 0;
        foreach (string raw in source.Replace("\r", "").Split('\n'))
        {
            lineNo++;
            if (raw.Trim().Length == 0 || raw.StartsWith("#")) continue;
            if (raw.StartsWith("@"))
            {
                types = raw.Substring(1).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                continue;
            }
            if (types == null) throw new FormatException("line " + lineNo + ": a row before any header");
            string[] cells = raw.Split('\t');
            if (cells.Length != types.Length)
                throw new FormatException("line " + lineNo + ": " + cells.Length + " values for " + types.Length + " columns");
            for (int i = 0; i < cells.Length; i++)
                WriteCell(w, types[i].Split(':')[0], cells[i].Trim(), lineNo);
            rows++;
        }
        w.Flush();
        if (!table) return body.ToArray();
        MemoryStream all = new MemoryStream();
        BinaryWriter tw = new BinaryWriter(all);
        tw.Write(rows);
        tw.Write(body.ToArray());
        tw.Flush();
        return all.ToArray();
    }

    public static void WriteFile(string sourcePath, string binaryPath, bool table)
    {
        File.WriteAllBytes(binaryPath, Write(File.ReadAllText(sourcePath, Encoding.UTF8), table));
    }

    static void WriteCell(BinaryWriter w, string type, string cell, int lineNo)
    {
        if (type.EndsWith("[]"))
        {
            string elem = type.Substring(0, type.Length - 2);
            string[] items = cell.Length == 0 ? new string[0] : cell.Split(elem == "utf" ? '|' : ',');
            w.Write((byte)items.Length);
            foreach (string item in items) WriteCell(w, elem, item.Trim(), lineNo);
            return;
        }
        CultureInfo inv = CultureInfo.InvariantCulture;
        switch (type)
        {
            case "u8": w.Write(byte.Parse(cell, inv)); break;
            case "i8": w.Write(sbyte.Parse(cell, inv)); break;
            case "bool": w.Write(cell == "1" || cell.ToLowerInvariant() == "true"); break;
            case "i16": w.Write(short.Parse(cell, inv)); break;
            case "u16": w.Write(ushort.Parse(cell, inv)); break;
            case "i32": w.Write(int.Parse(cell, inv)); break;
            case "i64": w.Write(long.Parse(cell, inv)); break;
            case "f32": w.Write(float.Parse(cell, inv)); break;
            case "f64": w.Write(double.Parse(cell, inv)); break;
            case "utf":
            case "butf":
                byte[] bytes = Encoding.UTF8.GetBytes(cell.Replace("\\n", "\n"));
                if (type == "utf") w.Write((ushort)bytes.Length); else w.Write((byte)bytes.Length);
                w.Write(bytes);
                break;
            default: throw new FormatException("line " + lineNo + ": unknown type " + type);
        }
    }
}
