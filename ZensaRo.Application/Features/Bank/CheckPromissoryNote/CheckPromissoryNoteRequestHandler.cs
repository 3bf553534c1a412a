/*
 * Declares CheckPromissoryNoteRequestHandler, an internal class that has no members.
 */
namespace ZensaRo.Application.Features.Bank.CheckPromissoryNote
{
    class CheckPromissoryNoteRequestHandler
    {
    }
}
