/*
 * Prints stock barcode labels from a stored report design. The handler first validates the
 * requested items. It then inserts one barcode row per unit of quantity, tagged with a fresh GUID,
 * and loads the design text. That text is compiled as C# into an XtraReport subclass, and the
 * compiled type is cached by source. The report is bound to a DataSet read back by that GUID, with
 * user, company and branch tables added and price columns overwritten by latest sales prices. In
 * test mode the rendered report is not printed; otherwise it goes to the request's printer or the
 * design's printer, and every exception becomes a Fail response.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPrint;

public class StockLabelDesignPrintRequestHandler : IRequestHandler<StockLabelDesignPrintRequest, Response<StockLabelDesignPrintResponse>>
{
    /// <summary>
    /// Keyed by the full design source after FixLegacyDevExpressCode has rewritten it, so identical
    /// designs compile once per process. Under concurrency, GetOrAdd may run CompileReportType more
    /// than once, but only one resulting type is stored.
    /// </summary>
    private static readonly ConcurrentDictionary<string, Type> ReportTypeCache = new();
    /// <summary>
    /// Built on the first compile only. Assemblies loaded into the process after that point are not
    /// added to the references.
    /// </summary>
    private static readonly Lazy<List<MetadataReference>> MetadataReferencesCache =
        new(GetMetadataReferences);

    private readonly Domain.Interfaces.IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly IStockRepository _stockRepository;

    public StockLabelDesignPrintRequestHandler(
        Domain.Interfaces.IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor contextAccessor,
        IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _stockRepository = stockRepository;
    }

    public async Task<Response<StockLabelDesignPrintResponse>> Handle(
        StockLabelDesignPrintRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            // Missing claims give an empty user name, an empty company code and a null branch id.
            // These values go on to the stored procedures unchanged.
            var userName = _contextAccessor.HttpContext?.User?.GetUserName() ?? "";
            var branchId = _contextAccessor.HttpContext?.User?.GetBranchId();
            var companyCode = _contextAccessor.HttpContext?.User?.GetCompanyCode() ?? "";

            // The checks run in order and the first failing rule returns. A list mixing a zero
            // StockId with a zero Quantity reports only the StockId error.
            if (request.Items == null || request.Items.Count == 0)
                return Response<StockLabelDesignPrintResponse>.Fail("En az bir stok satırı gönderilmelidir.");

            if (request.Items.Any(x => x.StockId <= 0))
                return Response<StockLabelDesignPrintResponse>.Fail("Geçersiz StokID bulundu.");

            if (request.Items.Any(x => x.Quantity <= 0))
                return Response<StockLabelDesignPrintResponse>.Fail("Miktar alanı 0'dan büyük olmalıdır.");

            var designCode = string.IsNullOrWhiteSpace(request.DizaynKodu) ? "IDBarkodListesi" : request.DizaynKodu.Trim();
            // For example, items with quantities 2 and 3 give five insert calls below and a
            // TotalLabelCount of 5.
            var totalLabelCount = request.Items.Sum(x => x.Quantity);
            // This GUID tags every row inserted for this request, and pd_BarkodListesi reads
            // exactly those rows back through its @KISIT parameter.
            var kisit = Guid.NewGuid().ToString();

            foreach (var item in request.Items)
            {
                // Each unit of quantity is a separate insert with identical parameters, so
                // Quantity 3 produces three rows. The first failed insert returns at once, leaving
                // the remaining items unprocessed.
                for (var i = 0; i < item.Quantity; i++)
                {
                    var insertResult = await _storedProcedureRepository.ExecuteNonQueryAsync(
                        "p_StokBarkodKaydet",
                        new Dictionary<string, object>
                        {
                            { "@StokID", item.StockId },
                            { "@SatirAciklama", item.SatirAciklama ?? string.Empty },
                            { "@Genelaciklama", item.GenelAciklama ?? string.Empty },
                            { "@GuidID", kisit },
                            { "@UstID", null },
                            { "@HareketID", null }
                        });

                    if (!insertResult.IsSuccess)
                        return Response<StockLabelDesignPrintResponse>.Fail($"Etiket satırı oluşturulurken hata: {insertResult.ErrorMessage}");
                }
            }

            var designResult = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>(
                "p_DizaynGetirVarsayilan",
                new Dictionary<string, object>
                {
                    { "@DizaynKodu", designCode },
                    { "@Kullanici", userName }
                });

            if (!designResult.IsSuccess)
                return Response<StockLabelDesignPrintResponse>.Fail(designResult.ErrorMessage ?? "Dizayn alınamadı.");

            // Only the first returned design row is used. Its Dizayn value is treated as C# source
            // text, not parsed as XML.
            var design = designResult.Data?.FirstOrDefault();
            var designXml = design?.Dizayn?.ToString() ?? "";

            if (string.IsNullOrWhiteSpace(designXml))
                return Response<StockLabelDesignPrintResponse>.Fail("Dizayn içeriği boş.");

            // A non-blank PrinterName in the request wins over the design's Yazici value, and
            // either one is trimmed.
            var targetPrinterName = string.IsNullOrWhiteSpace(request.PrinterName)
                ? (design?.Yazici ?? string.Empty).Trim()
                : request.PrinterName.Trim();

            // Test mode skips the printer requirement, so a test can succeed with an empty printer
            // name.
            if (!request.TestOnly && string.IsNullOrWhiteSpace(targetPrinterName))
                return Response<StockLabelDesignPrintResponse>.Fail("Yazdırma için yazıcı bulunamadı. Body'de PrinterName gönderin veya dizaynda Yazici alanını tanımlayın.");

            // The report is compiled before the data set is built. A compile error throws here,
            // and the catch below turns it into a Fail response.
            var report = CompileAndCreateReport(designXml);
            var ds = await BuildDataSetAsync(kisit, userName, companyCode, branchId, cancellationToken);

            // An empty StokBilgileri table can mean that pd_BarkodListesi returned no result set
            // at all. In that case BuildDataSetAsync never adds the table, and the lookup yields
            // null.
            if (ds.Tables["StokBilgileri"] == null || ds.Tables["StokBilgileri"].Rows.Count == 0)
                return Response<StockLabelDesignPrintResponse>.Fail("Etiket yazdırma için veri bulunamadı.");

            report.DataSource = ds;
            // Rendering happens here, before the test check, so binding and layout errors also
            // surface in test mode. The two flags suppress the printing system's status dialog and
            // margins warning.
            report.CreateDocument();
            report.PrintingSystem.ShowPrintStatusDialog = false;
            report.PrintingSystem.ShowMarginsWarning = false;

            // This count comes from the procedure's output and need not equal TotalLabelCount.
            var dataRowCount = ds.Tables["StokBilgileri"]!.Rows.Count;

            if (request.TestOnly)
            {
                return Response<StockLabelDesignPrintResponse>.SuccessResult(new StockLabelDesignPrintResponse
                {
                    Printed = false,
                    TestOnly = true,
                    DizaynKodu = designCode,
                    PrinterName = targetPrinterName,
                    ItemCount = request.Items.Count,
                    TotalLabelCount = totalLabelCount,
                    DataRowCount = dataRowCount,
                    Message = "Test başarılı. Veri ve dizayn doğrulandı."
                });
            }

            // Print runs only after every check and the rendering have succeeded.
            report.Print(targetPrinterName);

            return Response<StockLabelDesignPrintResponse>.SuccessResult(new StockLabelDesignPrintResponse
            {
                Printed = true,
                TestOnly = false,
                DizaynKodu = designCode,
                PrinterName = targetPrinterName,
                ItemCount = request.Items.Count,
                TotalLabelCount = totalLabelCount,
                DataRowCount = dataRowCount,
                Message = "Yazdırma işi yazıcı kuyruğuna gönderildi."
            });
        }
        catch (Exception ex)
        {
            // The message has the form "Hata: {message} | Inner: {inner message}", and the inner
            // part is empty when there is no inner exception.
            var innerMessage = ex.InnerException?.Message ?? "";
            return Response<StockLabelDesignPrintResponse>.Fail($"Hata: {ex.Message} | Inner: {innerMessage}");
        }
    }

    /// <summary>
    /// Assembles the DataSet named BarkodListesi that the report binds to. Only the first table of
    /// each stored procedure result is used, and it is renamed to StokBilgileri, KullaniciBilgisi,
    /// SirketBilgisi or SubeBilgisi. A procedure that returns no table simply leaves its table out
    /// of the set.
    /// </summary>
    private async Task<DataSet> BuildDataSetAsync(
        string kisit, string userName, string companyCode, object? branchId,
        CancellationToken cancellationToken)
    {
        var barkodData = await _storedProcedureRepository.ExecuteDataSetAsync(
            "pd_BarkodListesi",
            new Dictionary<string, object> { { "@KISIT", kisit } },
            cancellationToken);

        var ds = new DataSet("BarkodListesi");

        if (barkodData.Tables.Count > 0)
        {
            // The stock table is rebuilt with writable columns before the prices are applied.
            // TrySetColumnValue skips read-only columns, so any such column in the source result
            // would keep its stored price.
            var stockTable = CreateWritableCopy(barkodData.Tables[0]);
            ds.Tables.Add(stockTable);
            ds.Tables[0].TableName = "StokBilgileri";
            await ApplyLatestSalesPriceToLabelRowsAsync(ds.Tables[0], cancellationToken);
        }

        var kullaniciSp = await _storedProcedureRepository.ExecuteDataSetAsync(
            "pd_KullaniciBilgisi",
            new Dictionary<string, object> { { "@KullaniciAdi", userName } },
            cancellationToken);
        if (kullaniciSp.Tables.Count > 0)
        {
            // A DataTable can belong to only one DataSet, so each result table is copied rather
            // than moved.
            ds.Tables.Add(kullaniciSp.Tables[0].Copy());
            ds.Tables[ds.Tables.Count - 1].TableName = "KullaniciBilgisi";
        }

        var sirketSp = await _storedProcedureRepository.ExecuteDataSetAsync(
            "pd_SirketBilgisi",
            new Dictionary<string, object> { { "@SIRKETKODU", companyCode } },
            cancellationToken);
        if (sirketSp.Tables.Count > 0)
        {
            ds.Tables.Add(sirketSp.Tables[0].Copy());
            ds.Tables[ds.Tables.Count - 1].TableName = "SirketBilgisi";
        }

        var subeSp = await _storedProcedureRepository.ExecuteDataSetAsync(
            "pd_SubeBilgisi",
            new Dictionary<string, object> { { "@ID", branchId } },
            cancellationToken);
        if (subeSp.Tables.Count > 0)
        {
            ds.Tables.Add(subeSp.Tables[0].Copy());
            ds.Tables[ds.Tables.Count - 1].TableName = "SubeBilgisi";
        }

        return ds;
    }

    /// <summary>
    /// The legacy rewrite runs before the cache lookup, so the cache key is the rewritten text.
    /// Every call creates a new report instance from the cached type.
    /// </summary>
    private static XtraReport CompileAndCreateReport(string code)
    {
        code = FixLegacyDevExpressCode(code);

        var type = ReportTypeCache.GetOrAdd(code, CompileReportType);
        return (XtraReport)Activator.CreateInstance(type)!;
    }

    private static Type CompileReportType(string code)
    {
        var tree = CSharpSyntaxTree.ParseText(code);
        // Each compilation gets a unique assembly name, so repeated compiles of different designs
        // never clash by name.
        var compilation = CSharpCompilation.Create(
            $"DynamicReport_{Guid.NewGuid():N}",
            syntaxTrees: new[] { tree },
            references: MetadataReferencesCache.Value,
            options: new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)
                .WithOptimizationLevel(OptimizationLevel.Release));

        // Derleme çıkışı: bellek akışı
        using var outMs = new MemoryStream();
        var emitResult = compilation.Emit(outMs);
        if (!emitResult.Success)
        {
            // Only error-level diagnostics go into the exception text; warnings are ignored.
            var errors = emitResult.Diagnostics
                .Where(d => d.Severity == DiagnosticSeverity.Error)
                .Select(d => $"{d.Id}: {d.GetMessage()}");
            throw new Exception("Rapor derleme hatası:\n" + string.Join("\n", errors));
        }

        // Emit leaves the stream positioned at its end, so it is rewound before loading.
        outMs.Seek(0, SeekOrigin.Begin);
        // Each compiled design gets its own collectible context. Load returns null, so
        // dependencies such as DevExpress resolve from the default context.
        var context = new CollectibleAssemblyLoadContext();
        var assembly = context.LoadFromStream(outMs);
        // If the design declares several concrete XtraReport subclasses, the first one that
        // GetTypes returns is used.
        var type = assembly.GetTypes()
            .FirstOrDefault(t => typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract);

        if (type == null)
            throw new Exception("XtraReport türevi sınıf bulunamadı.");

        return type;
    }

    private sealed class CollectibleAssemblyLoadContext : AssemblyLoadContext
    {
        public CollectibleAssemblyLoadContext() : base(isCollectible: true)
        {
        }

        protected override Assembly? Load(AssemblyName assemblyName) => null;
    }

    /// <summary>
    /// Rewrites old paper-kind names and strips two script assignments. For example,
    /// "System.Drawing.Printing.PaperKind.A4" first becomes
    /// "DevExpress.Drawing.Printing.DXPaperKind.A4", and the (?&lt;!DX) lookbehind keeps the regex
    /// from rewriting it a second time. A bare "PaperKind.A4" also becomes
    /// "DevExpress.Drawing.Printing.DXPaperKind.A4". Null or empty input is returned unchanged.
    /// </summary>
    private static string FixLegacyDevExpressCode(string code)
    {
        if (string.IsNullOrEmpty(code)) return code;
        code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");
        code = System.Text.RegularExpressions.Regex.Replace(
            code, @"(?<!DX)PaperKind\.(\w+)", "DevExpress.Drawing.Printing.DXPaperKind.$1");
        code = System.Text.RegularExpressions.Regex.Replace(
            code, @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);", "// ScriptsSource removed");
        code = System.Text.RegularExpressions.Regex.Replace(
            code, @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";", "// OnDataSourceDemanded removed");
        return code;
    }

    /// <summary>
    /// Collects the runtime's trusted platform assemblies plus every loaded non-dynamic assembly
    /// that has a file on disk. Paths are deduplicated case-insensitively, and any path that fails
    /// to load as a reference is skipped.
    /// </summary>
    private static List<MetadataReference> GetMetadataReferences()
    {
        var references = new List<MetadataReference>();
        var addedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var paths = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!).Split(Path.PathSeparator);
        foreach (var path in paths)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path) && addedPaths.Add(path))
                    references.Add(MetadataReference.CreateFromFile(path));
            }
            catch { /* reference error */ }
        }

        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (asm.IsDynamic) continue;

            try
            {
                var path = asm.Location;
                if (!string.IsNullOrEmpty(path) && File.Exists(path) && addedPaths.Add(path))
                    references.Add(MetadataReference.CreateFromFile(path));
            }
            catch { /* reference error */ }
        }

        return references;
    }

    /// <summary>
    /// Overwrites price columns with each stock's latest SatisFiyat1, using one repository call for
    /// all stocks. For example, rows with StokID 5, 5 and 7 query [5, 7]. Rows with no entry, or
    /// with a null SatisFiyat1, keep their original values.
    /// </summary>
    private async Task ApplyLatestSalesPriceToLabelRowsAsync(DataTable stockTable, CancellationToken cancellationToken)
    {
        if (stockTable.Rows.Count == 0)
            return;

        if (!stockTable.Columns.Contains("StokID"))
            return;

        // Null ids map to 0 and are filtered out together with non-positive ids, so only positive
        // distinct ids reach the repository.
        var stockIds = stockTable.Rows.Cast<DataRow>()
            .Select(row => row["StokID"] != DBNull.Value ? Convert.ToInt32(row["StokID"]) : 0)
            .Where(id => id > 0)
            .Distinct()
            .ToList();

        if (stockIds.Count == 0)
            return;

        cancellationToken.ThrowIfCancellationRequested();
        var latestPrices = await _stockRepository.GetLatestPricesByStockIdsAsync(stockIds);

        foreach (DataRow row in stockTable.Rows)
        {
            // Null ids are skipped again here because this loop walks all rows, not the filtered
            // id list.
            if (row["StokID"] == DBNull.Value)
                continue;

            var stokId = Convert.ToInt32(row["StokID"]);
            if (!latestPrices.TryGetValue(stokId, out var latest) || latest.SatisFiyat1 is not decimal salesPrice)
                continue;

            // The same price goes into each of these six columns that exists and is writable; any
            // other column is left untouched.
            TrySetColumnValue(stockTable, row, "Tutar", salesPrice);
            TrySetColumnValue(stockTable, row, "Fiyat", salesPrice);
            TrySetColumnValue(stockTable, row, "SatisFiyat1", salesPrice);
            TrySetColumnValue(stockTable, row, "SatisFiyat", salesPrice);
            TrySetColumnValue(stockTable, row, "SatisFiyat1Tutar", salesPrice);
            TrySetColumnValue(stockTable, row, "SatisFiyat1Fiyat", salesPrice);
        }
    }

    /// <summary>
    /// Silently does nothing when the column is missing or read-only, so one design's column set
    /// never breaks another's.
    /// </summary>
    private static void TrySetColumnValue(DataTable table, DataRow row, string columnName, decimal value)
    {
        if (!table.Columns.Contains(columnName))
            return;

        if (table.Columns[columnName]!.ReadOnly)
            return;

        row[columnName] = value;
    }

    /// <summary>
    /// Copies the column names, types, AllowDBNull and MaxLength settings, and clears Unique and
    /// ReadOnly. Expressions, default values and keys are not carried over. Row values are copied
    /// by column name.
    /// </summary>
    private static DataTable CreateWritableCopy(DataTable source)
    {
        var destination = new DataTable(source.TableName);

        foreach (DataColumn column in source.Columns)
        {
            var newColumn = new DataColumn(column.ColumnName, column.DataType)
            {
                AllowDBNull = column.AllowDBNull,
                MaxLength = column.MaxLength,
                Unique = false,
                ReadOnly = false
            };

            destination.Columns.Add(newColumn);
        }

        foreach (DataRow sourceRow in source.Rows)
        {
            var newRow = destination.NewRow();
            foreach (DataColumn column in destination.Columns)
                newRow[column.ColumnName] = sourceRow[column.ColumnName];

            destination.Rows.Add(newRow);
        }

        return destination;
    }
}
