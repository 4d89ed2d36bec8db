// Stand-in for the ERP host library MyApp.Common (MyApp.Common.Wrapper): the result envelope of every request.
namespace MyApp.Common.Wrapper;

public class Result<T>
{
    public bool Succeeded { get; set; }
    public List<string> Messages { get; set; } = new();
    public T Data { get; set; }

    public static Task<Result<T>> SuccessAsync(T result, string description)
        => Task.FromResult(new Result<T> { Succeeded = true, Data = result, Messages = new List<string> { description } });

    public static Task<Result<T>> FailAsync(T result, string description)
        => Task.FromResult(new Result<T> { Succeeded = false, Data = result, Messages = new List<string> { description } });
}
