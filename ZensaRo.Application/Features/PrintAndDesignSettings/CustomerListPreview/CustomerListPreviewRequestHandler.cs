/*
 * Produces a PDF preview of the customer list by compiling a report class from C# source stored in
 * the database and filling it with data. Handle loads the user's default design through
 * p_DizaynGetirVarsayilan and passes its source to CompileAndCreateReport. That method rewrites
 * older API uses with FixLegacyDevExpressCode, compiles with Roslyn against GetMetadataReferences,
 * and loads the result into a collectible load context. Handle then builds a DataSet of customer,
 * totals, employee, bank, user, company, branch and date tables with ToDataTable, renders the
 * report and exports it to PDF bytes. The finally block disposes the report and unloads its
 * context; failures come back as a failed Response rather than an exception.
 */
using DevExpress.XtraReports.UI;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Dtos;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListPreview
{
    public class CustomerListPreviewRequestHandler : IRequestHandler<CustomerListPreviewRequest, Response<CustomerListPreviewResponse>>
    {
        IStoredProcedureRepository _storedProcedureRepository;
        IHttpContextAccessor _contextAccessor;
        public CustomerListPreviewRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
        }

        public async Task<Response<CustomerListPreviewResponse>> Handle(CustomerListPreviewRequest request, CancellationToken cancellationToken)
        {
            // Declared outside the try so the finally block can dispose it and unload its assembly
            // whether the handler succeeds, returns early or throws.
            XtraReport? rapor = null;
            try
            {
                // Claims are read null-safely: user name and company code fall back to an empty
                // string, while the full name and branch id may stay null.
                string _UserName = _contextAccessor.HttpContext?.User?.GetUserName() ?? "";
                int _KullaniciID = int.TryParse(_contextAccessor.HttpContext?.User?.GetUserIdValue(), out var kullaniciId) ? kullaniciId : 0;
                string _UserFullName = _contextAccessor.HttpContext?.User?.GetFullName();
                string _branchId = _contextAccessor.HttpContext?.User?.GetBranchId();
                string _sirketkodu = _contextAccessor.HttpContext?.User?.GetCompanyCode() ?? "";

                // 1. Varsayılan Dizaynı Çek
                var prms = new Dictionary<string, object>
                {
                    { "@DizaynKodu", "CariListe_Yeni" },
                    { "@Kullanici", _UserName }
                };

                // Asks for the default design for the fixed design code and this user; only the
                // first returned row is used.
                var spResult = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynGetirVarsayilan", prms);
                if (!spResult.IsSuccess) return Response<CustomerListPreviewResponse>.Fail("Dizayn bilgileri getirilirken bir hata oluştu: " + spResult.ErrorMessage);
                var designData = spResult.Data?.FirstOrDefault();
                if (designData == null) return Response<CustomerListPreviewResponse>.Fail("Dizayn bulunamadı.");

                // The Dizayn column holds the report's C# source, which is compiled next; an empty
                // or whitespace value fails here before any compilation work.
                string reportDesignCode = designData.Dizayn?.ToString() ?? "";
                if (string.IsNullOrWhiteSpace(reportDesignCode))
                {
                    return Response<CustomerListPreviewResponse>.Fail("Dizayn kodu boş veya null.");
                }

                // 2. Raporu Derle
                rapor = CompileAndCreateReport(reportDesignCode);

                // 3. Verileri Çek
                var ds = new DataSet("CariListesi");

                // The selected customer ids are sent as one comma-separated string, so [3, 7, 12]
                // becomes "3,7,12"; a null or empty list sends an empty string.
                string customerIDsParam = request.CustomerIDs != null && request.CustomerIDs.Any()
                    ? string.Join(",", request.CustomerIDs)
                    : "";

                var spCariPrms = new Dictionary<string, object>
                {
                    { "@KISIT", customerIDsParam }
                };

                // Birden fazla tablo dönen SP'yi çağırıyoruz
                var result = await _storedProcedureRepository.ExecuteQueryMultipleAsync<vw_p_Cariler, vw_p_Cariler, vw_p_CariFirmaCalisanlari, vw_p_CariBankaHesaplari>("pd_CariListesi", spCariPrms);
                // The procedure returns four result sets typed by the generic arguments: customer
                // rows are read from the second (Item2), employees from Item3 and bank accounts
                // from Item4.
                var carilerData = result.Item2;

                // With no customer rows the handler stops here with a failed response that echoes
                // the KISIT value sent, so no empty report is rendered.
                if ((carilerData?.Count() ?? 0) == 0)
                {
                    return Response<CustomerListPreviewResponse>.Fail($"DEBUG: CariBilgileri (Item2) boş döndü. KISIT={customerIDsParam}");
                }

                // The relations below and the report's DataMember look this table up by the name
                // CariBilgileri, so the name must stay in step with them.
                var carilerDt = ToDataTable(carilerData ?? new List<vw_p_Cariler>());
                carilerDt.TableName = "CariBilgileri";
                ds.Tables.Add(carilerDt);

                // Toplamlar tablosunu da aynı veriden üret (ToplamBorc / ToplamAlacak)
                var toplamlarDt = ToDataTable(carilerData ?? new List<vw_p_Cariler>());
                // Totals reuse the customer rows as a second table; the two total columns are
                // added only if the view does not already supply a ToplamBorc column.
                toplamlarDt.TableName = "CariAltToplamlar";
                if (!toplamlarDt.Columns.Contains("ToplamBorc"))
                {
                    toplamlarDt.Columns.Add("ToplamBorc", typeof(decimal));
                    toplamlarDt.Columns.Add("ToplamAlacak", typeof(decimal));
                }
                // Null Borc, Alacak or Bakiye values count as 0, so rows with Borc 100, null and
                // 50 give a ToplamBorc of 150.
                decimal toplamBorc = 0, toplamAlacak = 0, toplamBakiye = 0;
                foreach (var item in carilerData ?? new List<vw_p_Cariler>())
                {
                    toplamBorc += item.Borc ?? 0;
                    toplamAlacak += item.Alacak ?? 0;
                    toplamBakiye += item.Bakiye ?? 0;
                }
                // Only the first row receives the totals; every other row of CariAltToplamlar
                // keeps DBNull in those two columns.
                if (toplamlarDt.Rows.Count > 0)
                {
                    toplamlarDt.Rows[0]["ToplamBorc"] = toplamBorc;
                    toplamlarDt.Rows[0]["ToplamAlacak"] = toplamAlacak;

                }
                ds.Tables.Add(toplamlarDt);

                // Null employee or bank result sets become empty tables that still carry the
                // view's columns, so the DataSet always contains both tables.
                var firmaCalisanlariDt = ToDataTable(result.Item3 ?? new List<vw_p_CariFirmaCalisanlari>());
                firmaCalisanlariDt.TableName = "CariFirmaCalisanlari";
                ds.Tables.Add(firmaCalisanlariDt);

                var bankaHesaplariDt = ToDataTable(result.Item4 ?? new List<vw_p_CariBankaHesaplari>());
                bankaHesaplariDt.TableName = "CariBankaHesaplari";
                ds.Tables.Add(bankaHesaplariDt);

                // Ana Tablo Relation
                try
                {
                    // A relation is added only when the parent and child tables both have a CariID
                    // column and the child has rows. Passing false for createConstraints adds no
                    // foreign-key constraint, so child rows whose CariID matches no customer raise
                    // no error. The empty catch below drops any error from adding a relation, and
                    // the report is then rendered without that link.
                    if (ds.Tables["CariBilgileri"]?.Columns.Contains("CariID") == true)
                    {
                        if (ds.Tables["CariFirmaCalisanlari"]?.Columns.Contains("CariID") == true &&
                            ds.Tables["CariFirmaCalisanlari"].Rows.Count > 0)
                        {
                            ds.Relations.Add(
                                "CariFirmaCalisanlariBaglanti",
                                ds.Tables["CariBilgileri"].Columns["CariID"],
                                ds.Tables["CariFirmaCalisanlari"].Columns["CariID"],
                                false);
                        }
                    }
                    // The bank-account link follows the same rules as the employee link above.
                    if (ds.Tables["CariBilgileri"]?.Columns.Contains("CariID") == true)
                    {
                        if (ds.Tables["CariBankaHesaplari"]?.Columns.Contains("CariID") == true &&
                            ds.Tables["CariBankaHesaplari"].Rows.Count > 0)
                        {
                            ds.Relations.Add(
                                "CariBankaHesaplariBaglanti",
                                ds.Tables["CariBilgileri"].Columns["CariID"],
                                ds.Tables["CariBankaHesaplari"].Columns["CariID"],
                                false);
                        }
                    }



                }
                catch { }

                // Ek Datalar
                var kull = (await _storedProcedureRepository.ExecuteQueryAsync<Kullanici>("pd_KullaniciBilgisi", new Dictionary<string, object> { { "@KullaniciAdi", _UserName } })).Data;
                // User, company and branch lookups are each keyed by a claim value read at the
                // top; a null Data result gives an empty table with the type's columns instead of
                // failing.
                var kullaniciDt = ToDataTable(kull ?? new List<Kullanici>());
                kullaniciDt.TableName = "KullaniciBilgisi";
                ds.Tables.Add(kullaniciDt);

                var sirket = (await _storedProcedureRepository.ExecuteQueryAsync<Sirket>("pd_SirketBilgisi", new Dictionary<string, object> { { "@SIRKETKODU", _sirketkodu } })).Data;
                var sirketDt = ToDataTable(sirket ?? new List<Sirket>());
                sirketDt.TableName = "SirketBilgisi";
                ds.Tables.Add(sirketDt);

                var sube = (await _storedProcedureRepository.ExecuteQueryAsync<Subeler>("pd_SubeBilgisi", new Dictionary<string, object> { { "@ID", _branchId } })).Data;
                var subeDt = ToDataTable(sube ?? new List<Subeler>());
                subeDt.TableName = "SubeBilgisi";
                ds.Tables.Add(subeDt);

                // Bakiye Tarihi
                var bakiyeTarihiDt = new DataTable("Bakiye Tarihi");
                // A single-row table named "Bakiye Tarihi" carrying the server's local current
                // time.
                bakiyeTarihiDt.Columns.Add("Tarih", typeof(DateTime));
                var row = bakiyeTarihiDt.NewRow();
                row["Tarih"] = DateTime.Now;
                bakiyeTarihiDt.Rows.Add(row);
                ds.Tables.Add(bakiyeTarihiDt);

                // DataMember makes CariBilgileri the report's primary data table; CreateDocument
                // builds the pages from this DataSet before they are exported.
                rapor.DataSource = ds;
                rapor.DataMember = "CariBilgileri";
                rapor.CreateDocument();

                rapor.PrintingSystem.ShowPrintStatusDialog = false;
                rapor.PrintingSystem.ShowMarginsWarning = false;

                using (var ms = new MemoryStream())
                {
                    // The PDF is written to memory and returned as a byte array with a fixed file
                    // name; nothing is written to disk.
                    rapor.ExportToPdf(ms);
                    ms.Position = 0;
                    var pdfBytes = ms.ToArray();

                    return Response<CustomerListPreviewResponse>.SuccessResult(new CustomerListPreviewResponse
                    {
                        PdfBytes = pdfBytes,
                        FileName = "CariListesiPreview.pdf"

                    });
                }
            }
            catch (Exception ex)
            {
                // Detaylı Hata Loglaması (InnerException'lar dahil)
                var errorBuilder = new System.Text.StringBuilder();
                // Builds one message from the top exception and every inner exception, numbering
                // levels from 1. A TargetInvocationException wrapping a
                // TypeInitializationException that wraps its cause yields a main entry plus level
                // 1 and level 2 entries.
                errorBuilder.AppendLine($"Main Error: {ex.Message}");
                errorBuilder.AppendLine($"Main Type: {ex.GetType().FullName}");

                var inner = ex.InnerException;
                int level = 1;
                while (inner != null)
                {
                    errorBuilder.AppendLine($"\n--- Inner Exception Level {level} ---");
                    errorBuilder.AppendLine($"Message: {inner.Message}");
                    errorBuilder.AppendLine($"Type: {inner.GetType().FullName}");

                    // For a type-initializer failure, the name of the type whose static
                    // constructor failed is added.
                    if (inner is System.TypeInitializationException tie)
                    {
                        errorBuilder.AppendLine($"TypeName: {tie.TypeName}");
                    }
                    inner = inner.InnerException;
                    level++;
                }

                // The method that threw is added only when the top-level exception is a
                // TargetInvocationException with an inner exception.
                if (ex is System.Reflection.TargetInvocationException tie_reflection && ex.InnerException != null)
                {
                    errorBuilder.AppendLine("\n--- Reflection Details ---");
                    errorBuilder.AppendLine($"Target: {ex.TargetSite?.DeclaringType?.FullName}.{ex.TargetSite?.Name}");
                }

                return Response<CustomerListPreviewResponse>.Fail(errorBuilder.ToString());
            }
            finally
            {
                if (rapor != null)
                {
                    // The load context is read before Dispose. It is unloaded only when
                    // collectible, which holds for reports made by CompileAndCreateReport, and an
                    // assembly in the default context is left alone. Unloading frees the assembly
                    // only once nothing references its types.
                    var raporContext = AssemblyLoadContext.GetLoadContext(rapor.GetType().Assembly);
                    rapor.Dispose();
                    if (raporContext != null && raporContext.IsCollectible)
                        raporContext.Unload();
                }
            }
        }

        /// <summary>
        /// Compiles the design source into an in-memory library and returns a new instance of its
        /// report class; blank source throws ArgumentNullException, and compile errors or a missing
        /// report class throw an Exception with the details.
        /// </summary>
        private XtraReport CompileAndCreateReport(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                throw new ArgumentNullException(nameof(code), "Rapor kodu boş olamaz.");

            // Eski DevExpress kodunu (System.Drawing.Printing.PaperKind) yeni DX tipine çevir
            // CS1503: Argument 1: cannot convert from 'System.Drawing.Printing.PaperKind' to 'DevExpress.Drawing.Printing.DXPaperKind'
            code = FixLegacyDevExpressCode(code);

            // The references cover the runtime and every loaded assembly, so the design source can
            // use DevExpress and framework types without listing them.
            var references = GetMetadataReferences();

            // Syntax tree oluştur
            var syntaxTree = CSharpSyntaxTree.ParseText(code);

            // Derleme ayarları
            var compilation = CSharpCompilation.Create(
                assemblyName: $"DynamicReport_{Guid.NewGuid():N}",
                syntaxTrees: new[] { syntaxTree },
                references: references,
                options: new CSharpCompilationOptions(
                    OutputKind.DynamicallyLinkedLibrary,
                    optimizationLevel: OptimizationLevel.Release
                ));

            // Emit writes the image into memory only; the GUID-based assembly name above gives
            // each call a distinct identity, so repeated previews never load two assemblies with
            // the same name.
            using (var ms = new MemoryStream())
            {
                var emitResult = compilation.Emit(ms);

                if (!emitResult.Success)
                {
                    // Only error diagnostics go into the exception, each as id and message on its
                    // own line; warnings alone do not stop compilation.
                    var failures = emitResult.Diagnostics
                        .Where(d => d.Severity == DiagnosticSeverity.Error)
                        .Select(d => $"{d.Id}: {d.GetMessage()}");

                    throw new Exception("Rapor derleme hatası:\n" + string.Join("\n", failures));
                }

                // Emit leaves the position at the end of the stream, so it must be rewound or the
                // load would read nothing.
                ms.Seek(0, SeekOrigin.Begin);

                // A fresh collectible context for each report lets Handle's finally block unload
                // this assembly after use.
                var loadContext = new CollectibleAssemblyLoadContext();
                var asm = loadContext.LoadFromStream(ms);

                // XtraReport türevi sınıfı bul
                var reportType = asm.GetTypes()
                    .FirstOrDefault(t =>
                        typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract);

                // The first non-abstract XtraReport subclass in GetTypes order is used, and
                // CreateInstance needs it to have a public parameterless constructor.
                // IsAssignableFrom matches only because the load context resolves DevExpress from
                // the default context, so XtraReport is the same type on both sides.
                if (reportType == null)
                    throw new Exception("XtraReport türevi sınıf bulunamadı.");

                return (XtraReport)Activator.CreateInstance(reportType)!;
            }
        }

        /// <summary>
        /// Rewrites older DevExpress API uses in the design source with text and regex replacements
        /// before compilation; null or empty input is returned unchanged. The (?&lt;!DX) lookbehind
        /// keeps names already rewritten by the first replacement from matching again, so
        /// PaperKind.Letter becomes DevExpress.Drawing.Printing.DXPaperKind.Letter exactly once.
        /// </summary>
        private string FixLegacyDevExpressCode(string code)
        {
            if (string.IsNullOrEmpty(code)) return code;

            // Alt satır eski rapor kodlarında System.Drawing.Printing.PaperKind.A4 gibi yazar.
            // Bunu bulup DevExpress.Drawing.Printing.DXPaperKind.A4 olarak değiştiriyoruz.
            code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");

            // Düz "PaperKind" (namespace import olmadan) geçerse de hata vermesin diye genel regex
            code = System.Text.RegularExpressions.Regex.Replace(code, @"(?<!DX)PaperKind\.(\w+)", "DevExpress.Drawing.Printing.DXPaperKind.$1");

            // Eski raporlarda kaynak dosya okuma (Resources) ve kapalı sunucu veri çekme (OnDataSourceDemanded) kodları var.
            // Bunlar web sunucusunda silinen/eski static alanlarda olduğu için patlıyor. Yorum satırı haline getiriyoruz.
            code = System.Text.RegularExpressions.Regex.Replace(code, @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);", "// ScriptsSource removed");
            // [^)]+ and [^"]* match only when the argument has no closing parenthesis and the
            // string has no quote; for example, this.Scripts.OnDataSourceDemanded = "x"; becomes a
            // single comment line.
            code = System.Text.RegularExpressions.Regex.Replace(code, @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";", "// OnDataSourceDemanded removed");

            return code;
        }

        /// <summary>
        /// Collects metadata references from two sources, the runtime's platform assembly list and
        /// the assemblies already loaded, with pathSet keeping each file path once,
        /// case-insensitively.
        /// </summary>
        private List<MetadataReference> GetMetadataReferences()
        {
            var refs = new List<MetadataReference>();

            // 1) .NET Core / .NET 9 runtime assembly'ları
            var trusted = (string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES");
            var pathSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // The list is one string of file paths joined by the platform's path separator;
            // missing files and files that fail to load as metadata are skipped.
            var paths = trusted.Split(Path.PathSeparator);
            foreach (var p in paths)
            {
                try
                {
                    if (!string.IsNullOrEmpty(p) && File.Exists(p) && pathSet.Add(p))
                    {
                        refs.Add(MetadataReference.CreateFromFile(p));
                    }
                }
                catch { /* ignore */ }
            }

            // 2) Şu anda yüklü bütün dynamic olmayan assembly'ler
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file, and assemblies with an empty Location, such as
                // earlier reports loaded from a stream, are skipped too, since CreateFromFile
                // needs a path.
                if (asm.IsDynamic)
                    continue;

                try
                {
                    var loc = asm.Location;
                    if (!string.IsNullOrEmpty(loc) && File.Exists(loc) && pathSet.Add(loc))
                    {
                        refs.Add(MetadataReference.CreateFromFile(loc));
                    }
                }
                catch { /* ignore */ }
            }

            return refs;
        }

        #region Helpers 
        // DataTable'ı DataSet'e dönüştürmek için helper method
        public static DataTable ToDataTable<T>(IEnumerable<T> data)
        {
            // Columns come only from T's public properties of simple types, so nested objects and
            // collections are left out. A nullable property becomes a column of its underlying
            // type (decimal? gives a decimal column), and null values are stored as DBNull. A null
            // data sequence gives a table with columns but no rows.
            var table = new DataTable(typeof(T).Name);

            // Property'leri al (Sadece basit tipleri filtrele)
            var properties = typeof(T).GetProperties()
                .Where(p => IsSimpleType(p.PropertyType))
                .ToArray();

            foreach (var prop in properties)
            {
                var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                table.Columns.Add(prop.Name, type == typeof(byte[]) ? typeof(byte[]) : type);
            }

            if (data != null)
            {
                foreach (var item in data)
                {
                    var row = table.NewRow();
                    foreach (var prop in properties)
                    {
                        row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
            }

            return table;
        }

        // Basit tip kontrolü (DataTable'a eklenebilir mi?)
        private static bool IsSimpleType(Type type)
        {
            // Unwraps Nullable first. string and byte[] are the only IEnumerable types accepted;
            // every other collection is rejected before the value-type checks.
            var targetType = Nullable.GetUnderlyingType(type) ?? type;

            // String ve byte[] bir enumerable olmasına rağmen basit değer kabul edilmelidir.
            if (targetType != typeof(string) && targetType != typeof(byte[]) && typeof(System.Collections.IEnumerable).IsAssignableFrom(targetType))
            {
                return false;
            }

            return targetType.IsPrimitive
                || targetType.IsEnum
                || targetType == typeof(string)
                || targetType == typeof(decimal)
                || targetType == typeof(DateTime)
                || targetType == typeof(DateTimeOffset)
                || targetType == typeof(TimeSpan)
                || targetType == typeof(DateOnly)
                || targetType == typeof(TimeOnly)
                || targetType == typeof(Guid)
                // Görseller (Firma Logosu vb.) raporda lazım olduğu için
                || targetType == typeof(byte[]);
        }
        #endregion
    }
    /// <summary>
    /// Collectible load context for compiled reports. Returning null from Load defers every
    /// dependency to the default context, so the report shares the host's DevExpress and framework
    /// assemblies and can be cast to the host's XtraReport type.
    /// </summary>
    public class CollectibleAssemblyLoadContext : AssemblyLoadContext
    {
        public CollectibleAssemblyLoadContext() : base(isCollectible: true)
        {
        }

        protected override Assembly? Load(AssemblyName assemblyName)
        {
            // Yönetilen dll'leri default context'ten çözmesine izin ver
            return null;
        }
    }
}
