/*
 * Supplies a content root path, as a string, to e-document code.
 */
namespace ZensaRo.Application.Interfaces;

public interface IEDocumentContentRootProvider
{
    string GetContentRootPath();
}
