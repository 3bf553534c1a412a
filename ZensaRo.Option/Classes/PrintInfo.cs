/*
 * Carries one bill print request to the print process as a single string of seven '|'-separated
 * fields in fixed order: table, bill number, design, company, connection string, repeat and test.
 * Serialize and Deserialize must keep the same order and count.
 */
using System.Text;

namespace ZensaRo.Option.Classes;

public class PrintInfo
{
    private const char Separator = '|';

    public int TableID { get; set; }

    public string? BillNr { get; set; }

    public string? DesignCode { get; set; }

    public string? CompanyCode { get; set; }

    public string? ConnectionString { get; set; }

    public bool Repeat { get; set; }

    public bool Test { get; set; }

    /// <summary>
    /// Null strings append nothing, so they come back as empty strings, and bools are written as
    /// "True"/"False". Example: table 12, bill "A1", other strings null, Repeat false and Test true
    /// give "12|A1||||False|True".
    /// </summary>
    public string Serialize()
    {
        var sb = new StringBuilder();
        sb.Append(this.TableID);
        sb.Append(Separator);
        sb.Append(this.BillNr);
        sb.Append(Separator);
        sb.Append(this.DesignCode);
        sb.Append(Separator);
        sb.Append(this.CompanyCode);
        sb.Append(Separator);
        sb.Append(this.ConnectionString);
        sb.Append(Separator);
        sb.Append(this.Repeat);
        sb.Append(Separator);
        sb.Append(this.Test);
        return sb.ToString();
    }

    public static PrintInfo Deserialize(string source)
    {
        // There is no escaping, so a '|' inside any field, for example in the connection string,
        // changes the part count and causes the exception. A malformed number or flag makes
        // int.Parse or bool.Parse throw.
        var parts = source.Split(Separator);
        if (parts.Length != 7)
            throw new ArgumentException("Invalid serialized format");

        return new PrintInfo
        {
            TableID = int.Parse(parts[0]),
            BillNr = parts[1],
            DesignCode = parts[2],
            CompanyCode = parts[3],
            ConnectionString = parts[4],
            Repeat = bool.Parse(parts[5].ToLower()),
            Test = bool.Parse(parts[6].ToLower())
        };
    }
}
