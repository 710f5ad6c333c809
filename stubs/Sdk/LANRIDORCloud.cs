// Small working replacement of the SDK's cloud sheet service: a sheet is read from the local file
// <folder>/<sheetId>/<sheetName>.csv, the folder being the setting CLOUD_SHEETS_DIR (by default
// sheets/ beside the program). Its first row names the fields.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

public static class LANRIDORCloud
{
    /// <summary>One T a row, each public field filled from its column; a missing sheet gives no rows.</summary>
    public static T[] ReadSheet<T>(string sheetId, string sheetName) where T : new()
    {
        var folder = Environment.GetEnvironmentVariable("CLOUD_SHEETS_DIR") ?? Path.Combine(AppContext.BaseDirectory, "sheets");
        var path = Path.Combine(folder, sheetId, sheetName + ".csv");
        if (!File.Exists(path))
        {
            return new T[0];
        }
        var lines = File.ReadAllLines(path).Where(line => line.Trim().Length > 0).ToArray();
        var header = lines[0].Split(',');
        return lines.Skip(1).Select(line =>
        {
            var row = new T();
            var cells = line.Split(',');
            for (int i = 0; i < header.Length && i < cells.Length; i++)
            {
                var field = typeof(T).GetField(header[i].Trim());
                field?.SetValue(row, Convert.ChangeType(cells[i].Trim(), field.FieldType, CultureInfo.InvariantCulture));
            }
            return row;
        }).ToArray();
    }
}
