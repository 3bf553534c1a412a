/*
 * Builds a PDF for one or more documents by fetching a stored report design, compiling its C#
 * source at run time into an XtraReport, and filling that report with data from a stored
 * procedure. Handle turns the request's document type into a design code and a set of allowed type
 * codes, then fetches the design source. It passes the source to CompileAndCreateReport, which
 * rewrites it with FixLegacyDevExpressCode and compiles it against the assemblies gathered by
 * GetMetadataReferences. ToDataTable turns the nine result sets into one DataSet for the report.
 * Each compiled report gets its own collectible load context, which Handle unloads after disposing
 * the report.
 */
using DevExpress.XtraReports.UI;
using ZensaRo.Application.Extensions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using System.Data;
using System.Reflection;
using System.Runtime.Loader;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintingSalesInvoices;

public class PrintingInvoicesRequestHandler : IRequestHandler<PrintingInvoicesRequest, Response<PrintingInvoicesResponse>>
{
    /// <summary>
    /// Runs both stored procedures Handle needs: the one that returns the design source and the one
    /// that returns the document data.
    /// </summary>
    private IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the current request's user, whose name is passed to the design lookup.
    /// </summary>
    private IHttpContextAccessor _contextAccessor;

    public PrintingInvoicesRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission
        , IHttpContextAccessor contextAccessor, ICustomerRepository customerRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
    }
    public async Task<Response<PrintingInvoicesResponse>> Handle(PrintingInvoicesRequest request, CancellationToken cancellationToken)
    {
        // Declared outside the try so the finally block can dispose the report and unload its
        // assembly, whichever way the method exits.
        XtraReport? rapor = null;
        try
        {
            // 1. Token'dan kullanıcı bilgileri al
            var user = _contextAccessor.HttpContext?.User?.GetUserName() ?? "";
            // Only the user name is used later; these other claims are read but go unused in this
            // method.
            string? userId = _contextAccessor.HttpContext?.User?.GetUserIdValue();
            string? userFullName = _contextAccessor.HttpContext?.User?.GetFullName();
            string? branchId = _contextAccessor.HttpContext?.User?.GetBranchId();
            string? companyCode = _contextAccessor.HttpContext?.User?.GetCompanyCode();

            // The design code is "ID" plus the enum name, so SatisFaturasi gives
            // "IDSatisFaturasi". The same string later names the PDF file.
            string DizaynKodu = "ID";
            DizaynKodu = DizaynKodu + request.fatTru.ToString();
            // Holds the type codes the fetched document may have, comma-separated for the group
            // values. Fatura gives "SF,AF", so a sales or purchase invoice both pass the check
            // further down. A value missing from this chain leaves it empty, and then only an
            // empty FaturaTuru would match.
            string fatkisatlma = "";
            if (request.fatTru.ToString() == "SatisFaturasi")
                fatkisatlma = "SF";
            else if (request.fatTru.ToString() == "AlisFaturasi")
                fatkisatlma = "AF";
            else if (request.fatTru.ToString() == "SatisIrsaliyesi")
                fatkisatlma = "SI";
            else if (request.fatTru.ToString() == "AlisIrsaliyesi")
                fatkisatlma = "AI";
            else if (request.fatTru.ToString() == "Masraf")
                fatkisatlma = "MF";
            else if (request.fatTru.ToString() == "AlinanSiparis")
                fatkisatlma = "MO";
            else if (request.fatTru.ToString() == "VerilenSiparis")
                fatkisatlma = "SO";
            else if (request.fatTru.ToString() == "Teklif")
                fatkisatlma = "TK";
            else if (request.fatTru.ToString() == "Talep")
                fatkisatlma = "TL";
            else if (request.fatTru.ToString() == "AmbarGiris")
                fatkisatlma = "AG";
            else if (request.fatTru.ToString() == "AmbarCikis")
                fatkisatlma = "AC";
            else if (request.fatTru.ToString() == "Fatura")
                fatkisatlma = "SF,AF";
            else if (request.fatTru.ToString() == "Irsaliye")
                fatkisatlma = "SI,AI";
            else if (request.fatTru.ToString() == "Siparis")
                fatkisatlma = "MO,SO";
            else if (request.fatTru.ToString() == "TalepTeklifListesi")
                fatkisatlma = "TK,TL";
            else if (request.fatTru.ToString() == "AmbarGirisCikis")
                fatkisatlma = "AG,AC";
            else if (request.fatTru.ToString() == "DepoTransferi")
                fatkisatlma = "DT";

            var DefaultParameters = new Dictionary<string, object>
            {
                { "@DizaynKodu", DizaynKodu },
                { "@Kullanici", user }
            };

            // Looks up the default design for this design code and user, and uses only the first
            // row it returns.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynGetirVarsayilan", DefaultParameters);
            if (!result.IsSuccess)
                return Response<PrintingInvoicesResponse>.Fail($"Dizayn bilgileri getirilirken bir hata oluştu: {result.ErrorMessage}");

            var Tasarim = result.Data?.FirstOrDefault();
            if (Tasarim == null)
                return Response<PrintingInvoicesResponse>.Fail("Dizayn bulunamadı.");

            // The Dizayn column holds report class source code, not a file or a layout, so it is
            // compiled rather than loaded.
            string code = Tasarim.Dizayn?.ToString() ?? "";
            if (string.IsNullOrWhiteSpace(code))
                return Response<PrintingInvoicesResponse>.Fail("Dizayn kodu boş veya null.");
            rapor = CompileAndCreateReport(code);


            // --- DataSet objesi oluştur ---

            DataSet dsyeni = new DataSet("Fatura"); // Ana DataSet adı

            // --- SP çalıştır ve sonuçları ayır ---
            var _DefaultParameters = new Dictionary<string, object?>
            {
                { "KISIT", request.InvoiceIds }
            };

            // The deconstruction is by position. The nested pair takes the eighth and ninth type
            // arguments, so reordering type arguments or tuple elements changes which result set
            // lands in which named table below.
            var (tableA, tableB, tableC, tableD, tableE, tableF, tableG, (tableH, tableI))
         = await _storedProcedureRepository.ExecuteQueryMultipleAsync<
             vw_p_Cariler,
             vw_p_Cariler,
             FaturaKalemBilgi,
             FaturaKalemBilgi,
             vw_p_Stoklar,
             FaturaBilgileri,
             FaturaKdv,
             KapaliFatura,
             OzelAlan>(
                 "pd_Fatura",
                 _DefaultParameters,
                 default);

            // Compares the type of the first Fatura row with the allowed codes. With fatTru
            // Irsaliye and a row of type "SF", the allowed set is {"SI","AI"}, so the request
            // fails before any report is rendered.
            if (!fatkisatlma.Split(',').Contains(tableF.FirstOrDefault()!.FaturaTuru))
            {
                return Response<PrintingInvoicesResponse>.Fail("Hata: Göndermiş Olduğunuz Tip ile Göndermiş Olduğunuz Fatura Id ye bağlı Evrak Tipi Birbirini Tutmamaktadır. Göndermiş Olduğunuz Verileri Kontrol Ediniz!!!");
            }

            // The table names set here are what the compiled design binds to, so they must match
            // the names used in the report source.
            DataTable dt1 = ToDataTable(tableA); dt1.TableName = "CariBilgileri";
            DataTable dt2 = ToDataTable(tableB); dt2.TableName = "TeslimCariBilgileri";
            DataTable dt3 = ToDataTable(tableC); dt3.TableName = "FaturaKalemBilgileri";
            DataTable dt4 = ToDataTable(tableD); dt4.TableName = "FaturaAltKalemBilgileri";
            DataTable dt5 = ToDataTable(tableE); dt5.TableName = "FaturaStokBilgileri";
            DataTable dt6 = ToDataTable(tableF); dt6.TableName = "Fatura";
            DataTable dt7 = ToDataTable(tableG); dt7.TableName = "FaturaKdv";
            DataTable dt8 = ToDataTable(tableH); dt8.TableName = "KapaliFatura";
            DataTable dt9 = ToDataTable(tableI); dt9.TableName = "OzelAlan";

            dsyeni.Tables.Add(dt1);
            dsyeni.Tables.Add(dt2);
            dsyeni.Tables.Add(dt3);
            dsyeni.Tables.Add(dt4);
            dsyeni.Tables.Add(dt5);
            dsyeni.Tables.Add(dt6);
            dsyeni.Tables.Add(dt7);
            dsyeni.Tables.Add(dt8);
            dsyeni.Tables.Add(dt9);
            dsyeni.DataSetName = "Fatura";

            string tableName = "Fatura";

            dsyeni.Tables[0].TableName = "CariBilgileri";
            dsyeni.Tables[1].TableName = "TeslimCariBilgileri";
            dsyeni.Tables[2].TableName = "FaturaKalemBilgileri";
            dsyeni.Tables[3].TableName = "FaturaAltKalemBilgileri";
            dsyeni.Tables[4].TableName = "FaturaStokBilgileri";
            dsyeni.Tables[5].TableName = "Fatura";
            dsyeni.Tables[6].TableName = "FaturaKdv";
            dsyeni.Tables[7].TableName = "KapaliFatura";
            dsyeni.Tables[8].TableName = "OzelAlan";


            // Both relations use StokID from FaturaKalemBilgileri as the parent. createConstraints
            // is false, so no unique or foreign-key constraints are added, and duplicate StokID
            // values in the lines table do not make Add throw.
            DataRelation relFaturaStokBilgileriBaglanti = new DataRelation("FaturaStokBilgileriBaglanti", dsyeni.Tables[2].Columns["StokID"], dsyeni.Tables[4].Columns["StokID"], false);
            dsyeni.Relations.Add(relFaturaStokBilgileriBaglanti);

            DataRelation relFaturaAltKalemBaglanti = new DataRelation("FaturaAltKalemBaglanti", dsyeni.Tables[2].Columns["StokID"], dsyeni.Tables[3].Columns["StokID"], false);
            dsyeni.Relations.Add(relFaturaAltKalemBaglanti);


            // DataMember "Fatura" makes the report iterate over the Fatura table's rows, while the
            // report's bands can reach the other tables by name or through the two relations.
            rapor.DataSource = dsyeni;
            rapor.DataMember = tableName;

            // --- PDF Üret ---
            rapor.CreateDocument();
            rapor.PrintingSystem.ShowPrintStatusDialog = false;
            rapor.PrintingSystem.ShowMarginsWarning = false;

            // The PDF is built fully in memory and copied out with ToArray, so the stream can be
            // disposed when the method returns.
            using var pdfStream = new MemoryStream();
            rapor.ExportToPdf(pdfStream);
            pdfStream.Position = 0;

            return Response<PrintingInvoicesResponse>.SuccessResult(new PrintingInvoicesResponse
            {
                PdfBytes = pdfStream.ToArray(),
                FileName = DizaynKodu + ".pdf"
            });
        }
        catch (Exception Ex)
        {
            // Every failure ends up here, including compile errors, a missing report class and
            // data errors, and is returned as a Fail response, not rethrown.
            var innerMessage = Ex.InnerException?.Message ?? "";
            return Response<PrintingInvoicesResponse>.Fail($"Hata: {Ex.Message} | Inner: {innerMessage}");
        }
        finally
        {
            if (rapor != null)
            {
                // The load context is read before Dispose so the report's own assembly can be
                // found. Unload only starts the unloading, which finishes once nothing references
                // the assembly's types any more.
                var reportContext = AssemblyLoadContext.GetLoadContext(rapor.GetType().Assembly);
                rapor.Dispose();
                if (reportContext != null && reportContext.IsCollectible)
                    reportContext.Unload();
            }
        }
    }

    /// <summary>
    /// Compiles the source into a DLL in memory, loads it into a new collectible context, and
    /// creates an instance of the first concrete type that derives from XtraReport. Errors are
    /// thrown and become a Fail in Handle.
    /// </summary>
    private XtraReport CompileAndCreateReport(string code)
    {
        if (string.IsNullOrWhiteSpace(code))
            throw new ArgumentNullException(nameof(code), "Rapor kodu boş olamaz.");

        // Eski PaperKind kullanımlarını DevExpress.Drawing.Printing.DXPaperKind'e çevir
        // ve çalışma zamanında gereksiz script satırlarını kaldır.
        code = FixLegacyDevExpressCode(code);

        // Gerekli tüm assembly referanslarını topla
        var references = GetMetadataReferences();

        // Syntax tree oluştur
        var syntaxTree = CSharpSyntaxTree.ParseText(code);

        // Compilation oluştur
        var compilation = CSharpCompilation.Create(
            assemblyName: $"DynamicReport_{Guid.NewGuid():N}",
            syntaxTrees: new[] { syntaxTree },
            references: references,
            options: new CSharpCompilationOptions(
                Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: Microsoft.CodeAnalysis.OptimizationLevel.Release));

        // In-memory derleme
        using var ms = new MemoryStream();
        // Emit writes the assembly into ms only when compilation succeeds. On failure, only
        // error-severity diagnostics go into the message, as "CS0246: ..." lines.
        var emitResult = compilation.Emit(ms);

        if (!emitResult.Success)
        {
            var errors = emitResult.Diagnostics
                .Where(d => d.Severity == DiagnosticSeverity.Error)
                .Select(d => $"{d.Id}: {d.GetMessage()}")
                .ToList();

            throw new Exception("Rapor derleme hatası:\n" + string.Join("\n", errors));
        }

        // LoadFromStream reads from the current position, so the stream is rewound after Emit
        // leaves it at the end.
        ms.Seek(0, SeekOrigin.Begin);

        // Assembly'yi collectible bir AssemblyLoadContext içine yükle
        var loadContext = new CollectibleAssemblyLoadContext();
        var assembly = loadContext.LoadFromStream(ms);

        // XtraReport türevi sınıfı bul
        var reportType = assembly.GetTypes()
            .FirstOrDefault(t => typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract);

        if (reportType == null)
            throw new Exception("XtraReport türevi sınıf bulunamadı.");

        // Activator.CreateInstance needs a public parameterless constructor on the report class,
        // otherwise it throws.
        return (XtraReport)Activator.CreateInstance(reportType)!;
    }

    /// <summary>
    /// Applies textual rewrites in a fixed order so that older design source compiles against the
    /// DevExpress.Drawing types.
    /// </summary>
    private string FixLegacyDevExpressCode(string code)
    {
        if (string.IsNullOrEmpty(code))
            return code;

        // System.Drawing.Printing.PaperKind → DevExpress.Drawing.Printing.DXPaperKind
        code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");

        // Kısa PaperKind.X referansları → DevExpress.Drawing.Printing.DXPaperKind.X
        // Ama sadece DX öneki olmayanları değiştir (önceki replace zaten tam adı düzeltti)
        code = System.Text.RegularExpressions.Regex.Replace(
            code,
            @"(?<!DX)PaperKind\.(\w+)",
            "DevExpress.Drawing.Printing.DXPaperKind.$1");

       

        // ScriptsSource ve Scripts.OnDataSourceDemanded satırlarını kaldır (runtime'da gereksiz)
        code = System.Text.RegularExpressions.Regex.Replace(
            code,
            @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);",
            "// ScriptsSource removed");

        // Matches only a string literal without embedded quotes. The statement is replaced with a
        // comment, so the surrounding code still parses.
        code = System.Text.RegularExpressions.Regex.Replace(
            code,
            @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";",
            "// OnDataSourceDemanded removed");

        // Example: "System.Drawing.Printing.PaperKind.A4" becomes
        // "DevExpress.Drawing.Printing.DXPaperKind.A4" in the first replace, and the (?<!DX)
        // lookbehind then stops the regex from prefixing it again. A bare "PaperKind.A4" is
        // rewritten only by the regex. In the ScriptsSource pattern, [^)]+ stops at the first
        // closing parenthesis.
        return code;
    }

    /// <summary>
    /// Collects file references so the design source can use any framework or application assembly
    /// without a fixed list. addedPaths compares case-insensitively, so a path seen in both loops
    /// is referenced once.
    /// </summary>
    private List<MetadataReference> GetMetadataReferences()
    {
        var references = new List<MetadataReference>();
        var addedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // TPA dizisi — trusted platform assemblies
        var tpaString = (string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!;
        // The runtime separates this list with Path.PathSeparator, which is ';' on Windows and ':'
        // on Unix.
        var tpaPaths = tpaString.Split(Path.PathSeparator);
        foreach (var path in tpaPaths)
        {
            try
            {
                if (string.IsNullOrEmpty(path)) continue;
                if (!File.Exists(path)) continue;
                if (!addedPaths.Add(path)) continue;

                // A file that cannot be read as metadata is skipped by the empty catch, so one bad
                // entry does not stop the rest.
                references.Add(MetadataReference.CreateFromFile(path));
            }
            catch { }
        }

        // Runtime'da yüklü tüm assembly'ler (fazlalık ama sorun değil)
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            // Dynamic assemblies have no file behind them and their Location cannot be used, so
            // they are skipped before it is read.
            if (assembly.IsDynamic) continue;
            try
            {
                var path = assembly.Location;
                if (string.IsNullOrEmpty(path)) continue;
                if (!File.Exists(path)) continue;
                if (!addedPaths.Add(path)) continue;

                references.Add(MetadataReference.CreateFromFile(path));
            }
            catch { }
        }

        return references;
    }

    /// <summary>
    /// Builds one column per simple-typed public property, in reflection order. A null data
    /// argument gives a table with columns and no rows.
    /// </summary>
    public static DataTable ToDataTable<T>(IEnumerable<T> data)
    {
        var table = new DataTable(typeof(T).Name);
        var validProps = typeof(T).GetProperties()
            .Where(p => IsSimpleType(p.PropertyType))
            .ToArray();

        // Kolonları oluştur
        foreach (var prop in validProps)
        {
            // Nullable ise underlying type al
            var colType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
            // Nullable types are unwrapped because DataColumn does not accept Nullable<T>. An int?
            // property becomes an int column, and a null value is stored as DBNull.
            if (colType == typeof(byte[]))
                table.Columns.Add(prop.Name, typeof(byte[]));
            else
                table.Columns.Add(prop.Name, colType);
        }

        // Satırları ekle
        if (data != null)
        {
            foreach (var item in data)
            {
                var row = table.NewRow();
                foreach (var prop in validProps)
                {
                    var value = prop.GetValue(item);
                    // DataRow cells cannot hold a null reference, so missing values are written as
                    // DBNull.Value.
                    row[prop.Name] = value ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
        }

        return table;
    }

    // Basit tipleri kontrol et
    private static bool IsSimpleType(Type type)
    {
        // Decides which properties become columns. A decimal? property is unwrapped to decimal and
        // included.
        var t = Nullable.GetUnderlyingType(type) ?? type;

        // byte[] veya string ise basit
        if (t == typeof(string) || t == typeof(byte[])) return true;

        // IEnumerable ise (ör: List<int>) atla
        if (typeof(System.Collections.IEnumerable).IsAssignableFrom(t)) return false;

        // string and byte[] are returned earlier because both implement IEnumerable and would
        // otherwise be excluded. List<int> is excluded, as is any struct not listed here, such as
        // a custom value type.
        return t.IsPrimitive || t.IsEnum
            || t == typeof(string)
            || t == typeof(decimal)
            || t == typeof(DateTime)
            || t == typeof(DateTimeOffset)
            || t == typeof(TimeSpan)
            || t == typeof(DateOnly)
            || t == typeof(TimeOnly)
            || t == typeof(Guid)
            || t == typeof(byte[]);
    }
}

/// <summary>
/// A load context created as collectible so that each dynamically compiled report assembly can be
/// unloaded after use and does not stay in memory.
/// </summary>
public class CollectibleAssemblyLoadContext : AssemblyLoadContext
{
    /// <summary>
    /// isCollectible true is what lets Handle call Unload on this context.
    /// </summary>
    public CollectibleAssemblyLoadContext() : base(isCollectible: true) { }

    // null döndürülerek referansların çözümlenmesi varsayılan bağlama bırakılır.
    protected override Assembly? Load(AssemblyName assemblyName)
    {
        return null;
    }
}
