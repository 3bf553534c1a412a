// Stand-in for DevExpress.XtraReports.UI.XtraReport: binds a DataSet/DataTable, lists its rows as text
// lines, writes them into a minimal PDF 1.4 and refuses to print (no printers known here).
using System.Data;
using System.Text;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI;

/// <summary>
/// DevExpress renders a report's designed layout. CreateDocument here ignores any layout and lists
/// the bound tables as text, which ExportToPdf splits into pages of 60 lines, cutting each line at
/// 120 characters.
/// </summary>
public class XtraReport : System.ComponentModel.Component
{
    private List<string>? _lines;

    public object? DataSource { get; set; }
    public string DataMember { get; set; } = "";
    public PrintingSystemBase PrintingSystem { get; } = new();

    public void CreateDocument()
    {
        var lines = new List<string> { GetType().Name };
        var tables = DataSource switch
        {
            DataSet ds when ds.Tables.Contains(DataMember) => new[] { ds.Tables[DataMember]! },
            DataSet ds => ds.Tables.Cast<DataTable>().ToArray(),
            DataTable dt => new[] { dt },
            _ => Array.Empty<DataTable>()
        };
        foreach (var t in tables)
        {
            lines.Add("");
            lines.Add($"[{t.TableName}]");
            lines.Add(string.Join(" | ", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
            lines.AddRange(t.Rows.Cast<DataRow>().Select(r => string.Join(" | ", r.ItemArray.Select(v => Convert.ToString(v)))));
        }
        _lines = lines;
    }

    public void ExportToPdf(Stream stream)
    {
        if (_lines == null) CreateDocument();
        var pages = _lines!.Chunk(60).ToList();
        var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
        var kids = new List<string>();
        foreach (var page in pages)
        {
            var text = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td\n");
            foreach (var l in page) text.Append('(').Append(Escape(l.Length > 120 ? l[..120] : l)).Append(") '\n");
            text.Append("ET");
            objs.Add($"<< /Length {text.Length} >>\nstream\n{text}\nendstream");
            objs.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objs.Count} 0 R >>");
            kids.Add($"{objs.Count} 0 R");
        }
        objs[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>";
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objs.Count; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objs[i]}\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objs.Count + 1}\n0000000000 65535 f \n");
        foreach (var o in offsets) pdf.Append($"{o:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objs.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        var bytes = Encoding.Latin1.GetBytes(pdf.ToString());
        stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// This always throws, whatever the name, whereas DevExpress prints to the named printer.
    /// </summary>
    public void Print(string printerName) =>
        throw new InvalidOperationException($"Printer '{printerName}' is not installed on this machine.");

    // One byte a character (Latin-1), so string lengths are byte offsets; other letters lose their accent (ş -> s).
    private static string Escape(string s) => new string(s.Select(c => c < 32 ? '?' : c <= 255 ? c : c == 'ı' ? 'i'
            : c.ToString().Normalize(NormalizationForm.FormD)[0] is var b && b <= 255 ? b : '?').ToArray())
        .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
}
