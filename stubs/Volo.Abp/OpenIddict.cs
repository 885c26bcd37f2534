// Stand-in for ABP's Identity and OpenIddict modules and token endpoint.
using System.Collections.Immutable;
using System.Security.Claims;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using OpenIddict.Abstractions;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using IdentityUser = Volo.Abp.Identity.IdentityUser;

namespace Volo.Abp.Identity
{
    public class IdentityUser : IdentityUser<Guid>
    {
        public IdentityUser(Guid id, string userName, string email) : base(userName) => (Id, Email) = (id, email);
    }

    public class IdentityUserDto
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }
    }
}

namespace Volo.Abp.OpenIddict
{
    public class AbpOpenIddictDbContext(DbContextOptions<AbpOpenIddictDbContext> options)
        : IdentityDbContext<IdentityUser, IdentityRole<Guid>, Guid>(options);

    [DependsOn(typeof(AbpAspNetCoreMvcModule))]
    public class AbpOpenIddictAspNetCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddDbContext<AbpOpenIddictDbContext>(o => o.UseInMemoryDatabase("XTime").UseOpenIddict())
                .AddIdentityCore<IdentityUser>().AddEntityFrameworkStores<AbpOpenIddictDbContext>().Services.AddOpenIddict()
                .AddCore(o => o.UseEntityFrameworkCore().UseDbContext<AbpOpenIddictDbContext>())
                .AddServer(o => o.SetTokenEndpointUris("connect/token").AcceptAnonymousClients()
                    .AddEphemeralEncryptionKey().AddEphemeralSigningKey()
                    .UseAspNetCore().EnableTokenEndpointPassthrough().DisableTransportSecurityRequirement());
        }
    }
}

namespace Volo.Abp.OpenIddict.ExtensionGrantTypes
{
    public interface ITokenExtensionGrant
    {
        string Name { get; }

        Task<IActionResult> HandleAsync(ExtensionGrantContext context);
    }

    public record ExtensionGrantContext(HttpContext HttpContext, OpenIddictRequest Request);
}

namespace Volo.Abp.OpenIddict.Controllers
{
    public class AbpOpenIddictClaimsPrincipalManager
    {
        /// <summary>
        /// Every claim goes to the access token only; ABP instead runs its registered
        /// claims-principal handlers.
        /// </summary>
        public Task HandleAsync(OpenIddictRequest request, ClaimsPrincipal principal) =>
            Task.FromResult(principal.SetDestinations(_ => [OpenIddictConstants.Destinations.AccessToken]));
    }

    public abstract class AbpOpenIdDictControllerBase : AbpControllerBase
    {
        protected AbpOpenIddictClaimsPrincipalManager OpenIddictClaimsPrincipalManager { get; } = new();

        protected ValueTask<List<string>> GetResourcesAsync(ImmutableArray<string> scopes) =>
            LazyServiceProvider.GetRequiredService<IOpenIddictScopeManager>().ListResourcesAsync(scopes).ToListAsync();
    }

    [Route("connect/token")]
    public class TokenController : AbpOpenIdDictControllerBase
    {
        [HttpPost]
        public Task<IActionResult> HandleAsync()
        {
            var request = HttpContext.GetOpenIddictServerRequest();
            // Only extension grants registered in DI are tried, and First throws on an unmatched
            // grant type; ABP's controller also handles the standard grant types itself.
            var grant = LazyServiceProvider.GetServices<ITokenExtensionGrant>().First(g => g.Name == request.GrantType);
            ((ControllerBase)grant).ControllerContext = ControllerContext;
            return grant.HandleAsync(new(HttpContext, request));
        }
    }
}
