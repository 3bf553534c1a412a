/*
 * Builds a PDF of stock labels. Handle checks the items, then writes one label row per unit of
 * quantity through p_StokBarkodKaydet, tagging every row with a new GUID. It loads a report design
 * whose content is C# source, compiles it with Roslyn into a collectible load context and creates
 * the first concrete XtraReport subclass it finds. It then reads the tagged rows back with
 * pd_BarkodListesi, copies them into a writable table and overwrites the price columns with the
 * latest SatisFiyat1. User, company and branch tables are added, and the bound report is exported
 * to PDF bytes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPdf;

public class DownloadStockLabelDesignPdfRequestHandler : MediatR.IRequestHandler<DownloadStockLabelDesignPdfRequest, Response<DownloadStockLabelDesignPdfResponse>>
{
    private IStoredProcedureRepository _storedProcedureRepository;
    private IHttpContextAccessor _httpContextAccessor;
    private IStockRepository _stockRepository;

    public DownloadStockLabelDesignPdfRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor contextAccessor,
        IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _httpContextAccessor = contextAccessor;
        _stockRepository = stockRepository;
    }

    public async Task<Response<DownloadStockLabelDesignPdfResponse>> Handle(DownloadStockLabelDesignPdfRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Kullanıcı bilgileri
            var userName = _httpContextAccessor.HttpContext?.User?.GetUserName() ?? "";
            // This can be null when there is no user or the claim is missing; it is passed
            // unchanged as @ID to pd_SubeBilgisi.
            var branchIdStr = _httpContextAccessor.HttpContext?.User?.GetBranchId();
            var companyCode = _httpContextAccessor.HttpContext?.User?.GetCompanyCode() ?? "";

            // 0. Request validation
            if (request.Items == null || request.Items.Count == 0)
            {
                return Response<DownloadStockLabelDesignPdfResponse>.Fail("En az bir stok satırı gönderilmelidir.");
            }

            // All validation runs before any database write, so a rejected request inserts no
            // label rows.
            if (request.Items.Any(x => x.StockId <= 0))
            {
                return Response<DownloadStockLabelDesignPdfResponse>.Fail("Geçersiz StokID bulundu.");
            }

            if (request.Items.Any(x => x.Quantity <= 0))
            {
                return Response<DownloadStockLabelDesignPdfResponse>.Fail("Miktar alanı 0'dan büyük olmalıdır.");
            }

            // 1. Tasarımı hazırla (varsayılan etiket tasarımı: IDBarkodListesi)
            var designCode = string.IsNullOrWhiteSpace(request.DizaynKodu) ? "IDBarkodListesi" : request.DizaynKodu.Trim();
            // kisit is unique to this request. Each inserted row carries it as @GuidID and the
            // label query filters by it, which keeps concurrent requests' rows apart.
            var kisit = Guid.NewGuid().ToString();

            // 2. Etiket yazdırma için çoklu satırları oluştur
            foreach (var item in request.Items)
            {
                // Each unit of quantity is a separate insert and therefore a separate label; an
                // item with Quantity 3 produces three rows. On the first failed insert the method
                // returns at once, and rows already written stay in the database.
                for (var i = 0; i < item.Quantity; i++)
                {
                    var createResult = await _storedProcedureRepository.ExecuteNonQueryAsync("p_StokBarkodKaydet", new Dictionary<string, object>
                    {
                        { "@StokID", item.StockId },
                        { "@SatirAciklama", item.SatirAciklama ?? string.Empty },
                        { "@Genelaciklama", item.GenelAciklama ?? string.Empty },
                        { "@GuidID", kisit },
                        { "@UstID", null }, // nullable column
                        { "@HareketID", null } // nullable column
                    });

                    if (!createResult.IsSuccess)
                    {
                        return Response<DownloadStockLabelDesignPdfResponse>.Fail($"Etiket satırı oluşturulurken hata: {createResult.ErrorMessage}");
                    }
                }
            }

            // 3. Design'ı çek
            var designResult = await GetDesignAsync(designCode, request.DesignId, userName);
            // GetDesignAsync loads by DesignId when it is positive and otherwise by designCode.
            if (!designResult.IsSuccess)
            {
                return Response<DownloadStockLabelDesignPdfResponse>.Fail(designResult.ErrorMessage ?? "Dizayn alınamadı.");
            }

            // Only the first returned design is used. Its Dizayn value is treated as C# source,
            // and CompileAndCreateReport below turns it into a report instance.
            var designData = designResult.Data?.FirstOrDefault();
            var designXml = designData?.Dizayn?.ToString() ?? "";

            if (string.IsNullOrWhiteSpace(designXml))
            {
                return Response<DownloadStockLabelDesignPdfResponse>.Fail("Dizayn içeriği boş.");
            }

            // 4. Raporu oluştur
            using var report = CompileAndCreateReport(designXml);

            // 5. Veri kümesini doldur
            var dataSetResult = await _storedProcedureRepository.ExecuteDataSetAsync("pd_BarkodListesi", new Dictionary<string, object>
            {
                { "@KISIT", kisit }
            }, cancellationToken);

            // The method fails if no table is returned or the first table is empty, for example
            // when the inserts succeeded but the query matched nothing for this GUID.
            if (dataSetResult.Tables.Count == 0 || dataSetResult.Tables[0].Rows.Count == 0)
            {
                return Response<DownloadStockLabelDesignPdfResponse>.Fail("Etiket yazdırma için veri bulunamadı.");
            }

            var ds = new DataSet("BarkodListesi");
            // A writable copy is needed because the price overwrite below assigns to columns that
            // may be read-only or constrained in the procedure's result.
            var mainTable = CreateWritableCopy(dataSetResult.Tables[0]);
            ds.Tables.Add(mainTable);
            ds.Tables[0].TableName = "StokBilgileri";

            // Etiket fiyatı (Tutar/Fiyat) SatisFiyat1 ile güncellenir
            await ApplyLatestSalesPriceToLabelRowsAsync(ds.Tables[0], cancellationToken);

            // 6. Ek tabloları ekle (Kullanıcı, Şirket, Şube)
            // Kullanıcı bilgileri
            var kullaniciResult = await _storedProcedureRepository.ExecuteDataSetAsync("pd_KullaniciBilgisi", new Dictionary<string, object>
            {
                { "@KullaniciAdi", userName }
            }, cancellationToken);
            // The extra tables are optional: if a procedure returns no table, that table is simply
            // left out. Copy() is used because a DataTable can belong to only one DataSet.
            if (kullaniciResult.Tables.Count > 0)
            {
                ds.Tables.Add(kullaniciResult.Tables[0].Copy());
                ds.Tables[ds.Tables.Count - 1].TableName = "KullaniciBilgisi";
            }

            // Şirket bilgileri
            var sirketResult = await _storedProcedureRepository.ExecuteDataSetAsync("pd_SirketBilgisi", new Dictionary<string, object>
            {
                { "@SIRKETKODU", companyCode }
            }, cancellationToken);
            if (sirketResult.Tables.Count > 0)
            {
                ds.Tables.Add(sirketResult.Tables[0].Copy());
                ds.Tables[ds.Tables.Count - 1].TableName = "SirketBilgisi";
            }

            // Şube bilgileri
            var subeResult = await _storedProcedureRepository.ExecuteDataSetAsync("pd_SubeBilgisi", new Dictionary<string, object>
            {
                { "@ID", branchIdStr }
            }, cancellationToken);
            if (subeResult.Tables.Count > 0)
            {
                ds.Tables.Add(subeResult.Tables[0].Copy());
                ds.Tables[ds.Tables.Count - 1].TableName = "SubeBilgisi";
            }

            // The data source must be set before CreateDocument, which builds the pages from it.
            report.DataSource = ds;
            report.CreateDocument();

            // Yazdırma diyaloğunu iptal et (Silent PDF)
            report.PrintingSystem.ShowPrintStatusDialog = false;
            report.PrintingSystem.ShowMarginsWarning = false;

            // 7. PDF'e çevir
            using var ms = new MemoryStream();
            report.ExportToPdf(ms);
            ms.Position = 0;

            // The file name comes from the design code; with no code given it is
            // IDBarkodListesi_Labels.pdf.
            return Response<DownloadStockLabelDesignPdfResponse>.SuccessResult(new DownloadStockLabelDesignPdfResponse
            {
                PdfBytes = ms.ToArray(),
                FileName = $"{designCode}_Labels.pdf"
            });
        }
        catch (Exception ex)
        {
            // Compile errors and missing-report errors from CompileAndCreateReport end up here as
            // message text; the inner part is empty when there is no inner exception.
            var innerMsg = ex.InnerException?.Message ?? "";
            return Response<DownloadStockLabelDesignPdfResponse>.Fail($"Hata: {ex.Message} | Inner: {innerMsg}");
        }
    }

    /// <summary>
    /// A positive designId takes precedence; a null or zero id falls back to the default design for
    /// designCode. Both procedures also receive the user name.
    /// </summary>
    private async Task<StoredProcedureResult<Dizaynlar>> GetDesignAsync(string designCode, int? designId, string userName)
    {
        // p_DizaynYukle (parametre: @ID) veya p_DizaynGetirVarsayilan (@DizaynKodu)
        if (designId.HasValue && designId.Value > 0)
        {
            return await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynYukle", new Dictionary<string, object>
            {
                { "@ID", designId.Value },
                { "@Kullanici", userName }
            });
        }

        return await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynGetirVarsayilan", new Dictionary<string, object>
        {
            { "@DizaynKodu", designCode },
            { "@Kullanici", userName }
        });
    }

    /// <summary>
    /// The design text is rewritten, parsed and compiled into an in-memory DLL against every
    /// reference GetMetadataReferences finds, then loaded and instantiated.
    /// </summary>
    private static XtraReport CompileAndCreateReport(string code)
    {
        // Eski XML içindeki System.Drawing.Printing.PaperKind referansını DevExpress DXPaperKind ile değiştir
        code = FixLegacyDevExpressCode(code);

        var references = GetMetadataReferences();

        var syntaxTree = CSharpSyntaxTree.ParseText(code);

        // A new assembly name on each call keeps repeated compilations in one process from sharing
        // a name.
        var compilation = CSharpCompilation.Create(
            "DynamicReport_" + Guid.NewGuid().ToString("N"),
            new[] { syntaxTree },
            references,
            new CSharpCompilationOptions(
                OutputKind.DynamicallyLinkedLibrary,
                optimizationLevel: OptimizationLevel.Release));

        using var stream = new MemoryStream();
        var emitResult = compilation.Emit(stream);

        // Only error-severity diagnostics go into the message; warnings do not stop the build.
        if (!emitResult.Success)
        {
            var errors = emitResult.Diagnostics
                .Where(d => d.Severity == DiagnosticSeverity.Error)
                .Select(d => $"{d.Id}: {d.GetMessage()}");
            throw new Exception("Rapor derleme hatası:\n" + string.Join("\n", errors));
        }

        stream.Seek(0, SeekOrigin.Begin);

        // Each compiled report gets its own collectible context. Its Load returns null, so
        // dependencies resolve through the default context and the report shares the host's
        // XtraReport type, which the cast below relies on.
        var loadContext = new CollectibleAssemblyLoadContext();
        var assembly = loadContext.LoadFromStream(stream);

        // If several concrete XtraReport types exist, GetTypes order decides which one is used;
        // Activator needs a public parameterless constructor.
        var reportType = assembly.GetTypes().FirstOrDefault(t =>
            typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract);

        if (reportType == null)
        {
            throw new Exception("XtraReport türevi sınıf bulunamadı.");
        }

        return (XtraReport)Activator.CreateInstance(reportType)!;
    }

    /// <summary>
    /// These are plain text rewrites applied before parsing. Statements that set ScriptsSource from
    /// resources.GetString are also replaced with a comment line, which removes them from the
    /// compiled code.
    /// </summary>
    private static string FixLegacyDevExpressCode(string code)
    {
        if (string.IsNullOrEmpty(code)) return code;

        // Eski .Net Framework XML'lerinde System.Drawing.Printing.PaperKind kullanılıyor olabilir
        code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");
        // The lookbehind skips names that already read DXPaperKind, including output of the line
        // above. For example, PaperKind.A4 becomes DevExpress.Drawing.Printing.DXPaperKind.A4,
        // while DXPaperKind.A4 is left unchanged.
        code = Regex.Replace(code, @"(?<!DX)PaperKind\.(\w+)", "DevExpress.Drawing.Printing.DXPaperKind.$1");

        // Service ve scriptlerde binary base64 scripts referansları (resources.GetString) derleme hatasına yol açar, temizle
        code = Regex.Replace(code, @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);",
            "// ScriptsSource removed");
        // This only matches a string literal with no embedded quote characters; other forms are
        // left as they are.
        code = Regex.Replace(code, @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";",
            "// OnDataSourceDemanded removed");

        return code;
    }

    private sealed class CollectibleAssemblyLoadContext : AssemblyLoadContext
    {
        public CollectibleAssemblyLoadContext() : base(isCollectible: true) { }

        protected override System.Reflection.Assembly? Load(System.Reflection.AssemblyName assemblyName)
        {
            return null;
        }
    }

    /// <summary>
    /// References are the union of the host's trusted platform assemblies and every currently
    /// loaded non-dynamic assembly with a file on disk, deduplicated by path ignoring case. This
    /// lets the design code use framework, DevExpress and application types. A file that fails is
    /// skipped silently.
    /// </summary>
    private static List<MetadataReference> GetMetadataReferences()
    {
        var refs = new List<MetadataReference>();
        var loaded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // The value is the host's path list joined by Path.PathSeparator; the cast assumes it is
        // present.
        var trusted = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!)
            .Split(Path.PathSeparator, StringSplitOptions.None);

        foreach (var file in trusted)
        {
            try
            {
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                    continue;

                if (!loaded.Add(file))
                    continue;

                refs.Add(MetadataReference.CreateFromFile(file));
            }
            catch { }
        }

        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            // Dynamic assemblies have no file location to reference.
            if (asm.IsDynamic)
                continue;

            try
            {
                var loc = asm.Location;
                if (string.IsNullOrEmpty(loc) || !File.Exists(loc))
                    continue;

                if (!loaded.Add(loc))
                    continue;

                refs.Add(MetadataReference.CreateFromFile(loc));
            }
            catch { }
        }

        return refs;
    }

    /// <summary>
    /// The method collects distinct positive StokID values, makes one repository call, then writes
    /// each row's SatisFiyat1 into whichever price columns exist. For example, rows with StokID 5,
    /// 5 and 7 give ids [5, 7]. If 5 maps to 12.50 and 7 has no SatisFiyat1, both rows for 5 get
    /// 12.50 and the row for 7 is left unchanged.
    /// </summary>
    private async Task ApplyLatestSalesPriceToLabelRowsAsync(DataTable stockTable, CancellationToken cancellationToken)
    {
        if (stockTable.Rows.Count == 0)
        {
            return;
        }

        // Without a StokID column there is nothing to match prices against, so the table is left
        // as returned.
        if (!stockTable.Columns.Contains("StokID"))
        {
            return;
        }

        var ids = stockTable.Rows.Cast<DataRow>()
            .Select(row => row["StokID"] != DBNull.Value ? Convert.ToInt32(row["StokID"]) : 0)
            .Where(id => id > 0)
            .Distinct()
            .ToList();

        if (ids.Count == 0)
        {
            return;
        }

        // Cancellation is checked only here, before the price lookup, which does not take the
        // token.
        cancellationToken.ThrowIfCancellationRequested();

        var priceMap = await _stockRepository.GetLatestPricesByStockIdsAsync(ids);

        foreach (DataRow row in stockTable.Rows)
        {
            if (row["StokID"] == DBNull.Value)
            {
                continue;
            }

            var stockId = Convert.ToInt32(row["StokID"]);
            // The pattern fails for a null SatisFiyat1 as well as for a missing map entry, so
            // those rows keep their original prices.
            if (!priceMap.TryGetValue(stockId, out var prices) || prices.SatisFiyat1 is not decimal price)
            {
                continue;
            }

            TrySetColumnValue(stockTable, row, "Tutar", price);
            TrySetColumnValue(stockTable, row, "Fiyat", price);
            TrySetColumnValue(stockTable, row, "SatisFiyat1", price);
            TrySetColumnValue(stockTable, row, "SatisFiyat", price);
            TrySetColumnValue(stockTable, row, "SatisFiyat1Tutar", price);
            TrySetColumnValue(stockTable, row, "SatisFiyat1Fiyat", price);
        }
    }

    /// <summary>
    /// The method silently skips a column that is absent or read-only, so the procedure's result
    /// does not need all six price names. Columns from CreateWritableCopy are never read-only.
    /// </summary>
    private static void TrySetColumnValue(DataTable table, DataRow row, string columnName, decimal value)
    {
        if (!table.Columns.Contains(columnName))
        {
            return;
        }

        if (table.Columns[columnName]!.ReadOnly)
        {
            return;
        }

        row[columnName] = value;
    }

    /// <summary>
    /// The copy keeps each column's name, type, AllowDBNull and MaxLength, and clears Unique and
    /// ReadOnly. Other column settings and keys are not carried over. Values are copied by column
    /// name, row by row, in the same order.
    /// </summary>
    private static DataTable CreateWritableCopy(DataTable source)
    {
        var target = new DataTable(source.TableName);
        foreach (DataColumn col in source.Columns)
        {
            var newCol = new DataColumn(col.ColumnName, col.DataType)
            {
                AllowDBNull = col.AllowDBNull,
                MaxLength = col.MaxLength,
                Unique = false,
                ReadOnly = false,
            };
            target.Columns.Add(newCol);
        }

        foreach (DataRow row in source.Rows)
        {
            var newRow = target.NewRow();
            foreach (DataColumn col in target.Columns)
            {
                newRow[col.ColumnName] = row[col.ColumnName];
            }

            target.Rows.Add(newRow);
        }

        return target;
    }
}
