/*
 * Parameterless test request of the pre-accounting module; its handler answers at once with a
 * fixed name and does no database work.
 */
namespace ZensaRo.Application.Features.PreAccounting.PreAccountingTest;

public class PreAccountingTestRequest : IRequest<Response<PreAccountingTestResponse>>;

public class PreAccountingTestResponse
{
    public string Name { get; set; } = "PreAccounting";
}

public class PreAccountingTestRequestHandler : IRequestHandler<PreAccountingTestRequest, Response<PreAccountingTestResponse>>
{
    public Task<Response<PreAccountingTestResponse>> Handle(PreAccountingTestRequest request, CancellationToken cancellationToken)
        => Task.FromResult(Response<PreAccountingTestResponse>.SuccessResult(new PreAccountingTestResponse()));
}
