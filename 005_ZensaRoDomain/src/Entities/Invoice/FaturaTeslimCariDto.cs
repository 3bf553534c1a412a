namespace ZensaRo.Domain.Entities.Invoice;

public class FaturaTeslimCariDto
{
}
