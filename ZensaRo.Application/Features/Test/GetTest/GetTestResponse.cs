/*
 * Result payload of the test request: only a Status flag.
 */
namespace ZensaRo.Application.Features.Test.GetTest;

public class GetTestResponse
{
    public bool Status { get; set; }
}
