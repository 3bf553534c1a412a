/*
 * Uploads a named file with its content type, from a byte array or a stream, and returns a string.
 */
using System.IO;
using System.Threading.Tasks;

namespace ZensaRo.Application.Interfaces;

public interface IStorage
{
    Task<string> UploadFileAsync(string fileName, string contentType, byte[] bytes);

    Task<string> UploadFileAsync(string fileName, string contentType, Stream stream);
}
