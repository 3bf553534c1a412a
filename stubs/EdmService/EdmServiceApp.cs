/*
 * Stand-in for the EDM SOAP service: answers the operations that EDocumentAuthenticationClient and
 * EDocumentOperationsClient send (same SOAPAction headers and envelopes), from what it was sent.
 * A login issues a session that every later call must carry; sent invoices, despatches and
 * adisyons are kept in memory and come back in the lists, checks, balance, archive and cancel
 * answers. Errors are SOAP faults with HTTP 500, as a WCF service gives them.
 */
using System.Globalization;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace ZensaRo.Stubs.EdmService;

/// <summary>
/// Every POST, whatever its path, has its body parsed, and the first element inside the SOAP Body
/// is taken as the operation. The Actions table must pair that element's name with exactly the
/// SOAPAction header sent, or a fault comes back. Handle then runs the operation under one lock on
/// the EdmStore singleton, so all requests share the same in-memory sessions and documents for as
/// long as the app runs. Successful answers wrap the operation's elements in a response named after
/// the request, echoing CLIENT_TXN_ID with RETURN_CODE 0. XML and EdmFault errors become fault
/// envelopes with HTTP 500.
/// </summary>
public static class EdmServiceApp
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Services.AddSingleton<EdmStore>();
        var app = builder.Build();
        app.MapGet("/", () => "EDM stand-in");
        app.MapPost("/{**path}", async (HttpRequest request, EdmStore store) =>
        {
            var body = await new StreamReader(request.Body, Encoding.UTF8).ReadToEndAsync();
            var action = request.Headers["SOAPAction"].ToString().Trim('"');
            var (ok, xml) = store.Handle(action, body);
            return Results.Content(xml, "text/xml; charset=utf-8", Encoding.UTF8, ok ? 200 : 500);
        });
        return app;
    }
}

public sealed class EdmDocument
{
    public required string Kind { get; init; }
    public required string Id { get; init; }
    public string Uuid { get; init; } = string.Empty;
    public string SenderVkn { get; init; } = string.Empty;
    public string ReceiverVkn { get; init; } = string.Empty;
    public string ReceiverAlias { get; init; } = string.Empty;
    public string Profile { get; init; } = string.Empty;
    public DateTime IssueDate { get; init; }
    public string Status { get; set; } = "SEND - SUCCEED";
    public bool Archived { get; set; }
}

public sealed class EdmStore
{
    public const int TotalCredit = 1000;
    private static readonly Dictionary<string, string> Actions = new()
    {
        ["LoginRequest"] = "LoginRequest", ["Login"] = "http://tempuri.org/IEAdisyonEDM/Login",
        ["SendInvoiceRequest"] = "SendInvoiceRequest", ["GetInvoiceList"] = "GetInvoiceListRequest",
        ["GetInvoiceListNew"] = "GetInvoiceListNewRequest", ["CheckInvoiceNo"] = "GetInvoiceStatusRequest",
        ["SendInvoiceResponseWithServerSign"] = "SendInvoiceResponseWithServerSignRequest",
        ["ArchiveInvoice"] = "ArchiveInvoiceRequest", ["InvoiceCancel"] = "CancelInvoiceRequest",
        ["GetBalance"] = "GetBalanceRequest", ["GetDespatchList"] = "GetDespatchListRequest",
        ["DespatchSend"] = "DespatchSendRequest", ["UserCheck"] = "CheckUserRequest",
        ["GetAdisyon"] = "GetAdisyonRequest", ["SendAdisyon"] = "SendAdisyonRequest"
    };

    private readonly object _lock = new();
    private readonly Dictionary<string, string> _sessions = new();
    private readonly List<EdmDocument> _documents = new();

    public (bool Ok, string Xml) Handle(string soapAction, string body)
    {
        try
        {
            var op = XDocument.Parse(body).Root?.Elements().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault()
                     ?? throw new EdmFault("1000", "SOAP Body bos.");
            var name = op.Name.LocalName;
            if (!Actions.TryGetValue(name, out var expected) || expected != soapAction)
                throw new EdmFault("1001", $"ActionNotSupported: '{soapAction}' ({name}).");
            lock (_lock)
                return (true, Envelope(name.Replace("Request", string.Empty) + "Response", V(op, "CLIENT_TXN_ID"), Run(name, op)));
        }
        catch (System.Xml.XmlException ex)
        {
            return (false, Fault("1000", "Gecersiz XML: " + ex.Message));
        }
        catch (EdmFault fault)
        {
            return (false, Fault(fault.Code, fault.Message));
        }
    }

    private IEnumerable<XElement> Run(string name, XElement op)
    {
        if (name is "LoginRequest" or "Login")
            return [Login(op, name == "LoginRequest")];

        var sessionId = V(op, "SESSION_ID");
        if (!_sessions.ContainsKey(sessionId))
            throw new EdmFault("10006", $"Gecersiz oturum. SESSION_ID='{sessionId}'. Once Login yapilmalidir.");
        switch (name)
        {
            case "SendInvoiceRequest":
                var invoice = E(op, "INVOICE");
                var receiver = op.Elements().FirstOrDefault(e => e.Name.LocalName == "RECEIVER");
                var sent = Store("INVOICE", (string?)invoice.Attribute("ID"), (string?)invoice.Attribute("UUID"), V(invoice, "CONTENT"), "Invoice",
                    (string?)receiver?.Attribute("vkn"), (string?)receiver?.Attribute("alias"));
                return [new XElement("INVOICE", new XElement("ID", sent.Id), new XElement("UUID", sent.Uuid))];
            case "DespatchSend":
                var despatch = E(op, "DESPATCH");
                var sentDespatch = Store("DESPATCH", V(despatch, "ID"), V(despatch, "UUID"), V(despatch, "CONTENT"), "DespatchAdvice", null, null);
                return [new XElement("DESPATCH", new XElement("ID", sentDespatch.Id), new XElement("UUID", sentDespatch.Uuid))];
            case "SendAdisyon":
                var adisyon = E(op, "ADISYON");
                var sentAdisyon = Store("ADISYON", V(adisyon, "ID"), Guid.NewGuid().ToString(), V(adisyon, "CONTENT"), null, null, null);
                return [new XElement("ADISYON", new XElement("ID", sentAdisyon.Id), new XElement("UUID", sentAdisyon.Uuid))];
            case "GetInvoiceList" or "GetInvoiceListNew":
                var archived = V(op, "ISARCHIVED");
                return List("INVOICE", op).Where(d =>
                        (V(op, "SENDER") is not { Length: > 0 } s || d.SenderVkn == s) && (V(op, "ID") is not { Length: > 0 } id || d.Id == id)
                        && (archived.Length == 0 || d.Archived == (archived.ToUpperInvariant() is "Y" or "TRUE" or "1"))
                        && (V(op, "CONNECTORSTATUSDESCRIPTION") is not { Length: > 0 } st || string.Equals(d.Status, st, StringComparison.OrdinalIgnoreCase)))
                    .Select(Describe);
            case "GetDespatchList" or "GetAdisyon":
                return List(name == "GetAdisyon" ? "ADISYON" : "DESPATCH", op).Select(Describe);
            case "CheckInvoiceNo":
                var found = Find(V(op, "ID"), null, mustExist: false);
                return [new XElement("INVOICE", new XElement("ID", V(op, "ID")), new XElement("EXISTS", found is null ? "N" : "Y"),
                    found is null ? null : Describe(found).Elements())];
            case "ArchiveInvoice":
                var action = V(op, "ACTION").ToUpperInvariant();
                if (action is not ("ARCHIVE" or "DEARCHIVE"))
                    throw new EdmFault("2001", $"ACTION ARCHIVE veya DEARCHIVE olmalidir: '{action}'.");
                var toArchive = Find(V(E(op, "INVOICE"), "ID"), null, true)!;
                toArchive.Archived = action == "ARCHIVE";
                return [Describe(toArchive)];
            case "InvoiceCancel":
                var toCancel = Find(V(op, "ID"), V(op, "UUID"), true)!;
                if (!toCancel.Profile.Equals("EARSIVFATURA", StringComparison.OrdinalIgnoreCase))
                    throw new EdmFault("2002", $"Yalnizca e-Arsiv faturasi iptal edilebilir. ID={toCancel.Id}, ProfileID={toCancel.Profile}.");
                if (toCancel.Status == "CANCELLED - SUCCEED")
                    throw new EdmFault("2003", $"Fatura zaten iptal edilmis. ID={toCancel.Id}.");
                toCancel.Status = "CANCELLED - SUCCEED";
                return [Describe(toCancel)];
            case "SendInvoiceResponseWithServerSign":
                var status = V(op, "STATUS").ToUpperInvariant();
                if (status is not ("KABUL" or "RED"))
                    throw new EdmFault("2004", $"STATUS KABUL veya RED olmalidir: '{status}'.");
                var answered = op.Elements().Where(e => e.Name.LocalName == "INVOICE").Select(e => Find(V(e, "ID"), null, true)!).ToList();
                answered.ForEach(d => d.Status = status == "KABUL" ? "ACCEPTED - SUCCEED" : "REJECTED - SUCCEED");
                return answered.Select(Describe);
            case "GetBalance":
                return [new XElement("BALANCE", new XElement("TOTAL_CREDIT", TotalCredit), new XElement("USED_CREDIT", _documents.Count),
                    new XElement("REMAINING_CREDIT", TotalCredit - _documents.Count))];
            default: // UserCheck
                var identifier = V(op, "IDENTIFIER");
                if (identifier.Length is not (10 or 11) || !identifier.All(char.IsAsciiDigit))
                    throw new EdmFault("2005", $"IDENTIFIER 10 haneli VKN veya 11 haneli TCKN olmalidir: '{identifier}'.");
                return _documents.Where(d => d.ReceiverVkn == identifier && d.ReceiverAlias.StartsWith("urn:", StringComparison.Ordinal))
                    .Select(d => d.ReceiverAlias).Distinct()
                    .Select(alias => new XElement("USER", new XElement("IDENTIFIER", identifier), new XElement("ALIAS", alias), new XElement("TYPE", "OZEL")));
        }
    }

    private XElement Login(XElement op, bool withHeader)
    {
        var user = V(op, "USER_NAME");
        if (user.Length == 0 || V(op, "PASSWORD").Length == 0)
            throw new EdmFault("10002", "Kullanici adi veya sifre hatali.");
        if (withHeader && V(op, "HOSTNAME").Length == 0)
            throw new EdmFault("10008", "HOSTNAME verilmeli.");
        if (withHeader && !Guid.TryParse(V(op, "SECRET_KEY"), out _))
            throw new EdmFault("10009", "SECRET_KEY gecersiz; EDM portalindaki GUID verilmeli.");
        var session = Guid.NewGuid().ToString("N");
        _sessions[session] = user;
        return new XElement("SESSION_ID", session);
    }

    private EdmDocument Store(string kind, string? id, string? uuid, string contentBase64, string? root, string? receiverVkn, string? receiverAlias)
    {
        if (string.IsNullOrWhiteSpace(id) || string.IsNullOrWhiteSpace(uuid))
            throw new EdmFault("3001", $"{kind} ID ve UUID zorunludur.");
        XDocument content;
        try
        {
            content = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(contentBase64)));
        }
        catch (Exception ex) when (ex is FormatException or System.Xml.XmlException)
        {
            throw new EdmFault("3002", $"CONTENT gecerli bir base64 XML degil: {ex.Message}");
        }

        if (root is not null && content.Root?.Name.LocalName != root)
            throw new EdmFault("3003", $"CONTENT kok elemani '{root}' olmali, bulunan: '{content.Root?.Name.LocalName}'.");
        if (_documents.FirstOrDefault(d => d.Kind == kind && (d.Id == id || d.Uuid == uuid)) is { } existing)
            throw new EdmFault("3004", $"Bu belge daha once gonderilmis. UUID={existing.Uuid} ID={existing.Id}");
        var supplier = content.Descendants().FirstOrDefault(e => e.Name.LocalName is "AccountingSupplierParty" or "DespatchSupplierParty");
        var document = new EdmDocument
        {
            Kind = kind, Id = id.Trim(), Uuid = uuid.Trim(), ReceiverVkn = receiverVkn ?? string.Empty, ReceiverAlias = receiverAlias ?? string.Empty,
            SenderVkn = supplier?.Descendants().FirstOrDefault(e => e.Name.LocalName == "ID" && e.Parent?.Name.LocalName == "PartyIdentification")?.Value ?? string.Empty,
            Profile = V(content.Root!, "ProfileID"),
            IssueDate = DateTime.TryParse(V(content.Root!, "IssueDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var issued) ? issued : DateTime.Today
        };
        _documents.Add(document);
        return document;
    }

    private IEnumerable<EdmDocument> List(string kind, XElement op)
    {
        var from = Date(V(op, "START_DATE"));
        var to = Date(V(op, "END_DATE"));
        var direction = V(op, "DIRECTION").ToUpperInvariant();
        return _documents.Where(d => d.Kind == kind && (from is null || d.IssueDate.Date >= from) && (to is null || d.IssueDate.Date <= to)
                                     && direction is "" or "OUT" or "OUTGOING");
    }

    private EdmDocument? Find(string id, string? uuid, bool mustExist)
    {
        var found = _documents.FirstOrDefault(d => d.Kind == "INVOICE" && d.Id == id && (string.IsNullOrEmpty(uuid) || d.Uuid == uuid));
        return found is null && mustExist ? throw new EdmFault("2000", $"Fatura bulunamadi. ID={id}.") : found;
    }

    private static XElement Describe(EdmDocument d) => new(d.Kind, new XAttribute("ID", d.Id), new XAttribute("UUID", d.Uuid),
        new XElement("HEADER", new XElement("SENDER", d.SenderVkn), new XElement("RECEIVER", d.ReceiverVkn), new XElement("ALIAS", d.ReceiverAlias),
            new XElement("PROFILEID", d.Profile), new XElement("ISSUE_DATE", d.IssueDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
            new XElement("DIRECTION", "OUT"), new XElement("STATUS_DESCRIPTION", d.Status), new XElement("ISARCHIVED", d.Archived ? "Y" : "N")));

    private static DateTime? Date(string value) => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.Date : null;

    private static XElement E(XElement scope, string localName)
        => scope.Elements().FirstOrDefault(e => e.Name.LocalName == localName) ?? throw new EdmFault("1002", $"{localName} elemani eksik.");

    private static string V(XElement scope, string localName)
        => scope.Descendants().FirstOrDefault(e => e.Name.LocalName == localName)?.Value.Trim() ?? string.Empty;

    private static string Envelope(string responseName, string clientTxnId, IEnumerable<XElement> content)
    {
        XNamespace s = "http://schemas.xmlsoap.org/soap/envelope/";
        XNamespace tem = "http://tempuri.org/";
        return new XElement(s + "Envelope", new XAttribute(XNamespace.Xmlns + "s", s), new XElement(s + "Body",
            new XElement(tem + responseName, new XElement("REQUEST_RETURN", new XElement("INTL_TXN_ID", Guid.NewGuid().ToString("N")),
                new XElement("CLIENT_TXN_ID", clientTxnId), new XElement("RETURN_CODE", 0)), content))).ToString();
    }

    private static string Fault(string code, string message) =>
        $"""<s:Envelope xmlns:s="http://schemas.xmlsoap.org/soap/envelope/"><s:Body><s:Fault><faultcode>s:Client</faultcode><faultstring>{SecurityElement.Escape(message)}</faultstring><detail><ERROR_CODE>{code}</ERROR_CODE></detail></s:Fault></s:Body></s:Envelope>""";

    private sealed class EdmFault(string code, string message) : Exception(message)
    {
        public string Code { get; } = code;
    }
}
