// Stand-in for DevExpress.XtraPrinting.PrintingSystemBase: only the two flags the handlers set.
namespace DevExpress.XtraPrinting;

public class PrintingSystemBase
{
    public bool ShowPrintStatusDialog { get; set; } = true;
    public bool ShowMarginsWarning { get; set; } = true;
}
