/*
 * The envelope every handler answers with: the data, whether the job succeeded, and the error
 * texts when it did not.
 */
namespace ZensaRo.Application.Models;

public class Response<T>
{
    public T Data { get; set; }
    public bool Success { get; set; }
    public List<string> Errors { get; set; }

    public Response()
    {
    }

    public Response(T data)
    {
        Data = data;
        Success = true;
    }

    public Response(bool success)
    {
        Success = success;
    }

    public static Response<T> SuccessResult(T data) => new(data);

    public static Response<T> Fail(params string[] errors) => new(false) { Errors = errors.ToList() };

    public static Response<T> Fail(IEnumerable<string> errors) => new(false) { Errors = errors.ToList() };
}
