/*
 * Builds a claims principal for an identity user, with a sub claim from its Id and a name claim
 * from its user name, under the given authentication type, completed synchronously.
 */
using System.Security.Claims;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;

namespace QuaviNia.XTime.Site.Grant;

public interface IGrantPublicAppService
{
    Task<ClaimsPrincipal> CreateUserPrincipal(IdentityUser user, string authenticationType);
}

public class GrantPublicAppService : IGrantPublicAppService, ITransientDependency
{
    public Task<ClaimsPrincipal> CreateUserPrincipal(IdentityUser user, string authenticationType)
    {
        var claims = new[] { new Claim("sub", user.Id.ToString()), new Claim("name", user.UserName) };

        return Task.FromResult(new ClaimsPrincipal(new ClaimsIdentity(claims, authenticationType)));
    }
}
