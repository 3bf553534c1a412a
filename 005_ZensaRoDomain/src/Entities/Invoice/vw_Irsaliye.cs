namespace ZensaRo.Domain.Entities.Invoice;

public class vw_Irsaliye
{
}
