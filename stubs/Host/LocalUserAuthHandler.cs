// Stand-in for the ERP's sign-in: every request is signed in as one local user with the role "User".
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;

namespace MyApp.Host;

public class LocalUserAuthHandler : AuthenticationHandler<AuthenticationSchemeOptions>
{
    public const string Scheme = "LocalUser";

    public LocalUserAuthHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
        : base(options, logger, encoder) { }

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var identity = new ClaimsIdentity(new[]
        {
            new Claim(ClaimTypes.Name, "usuari.local"),
            new Claim(ClaimTypes.Role, "User")
        }, Scheme);
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), Scheme)));
    }
}
