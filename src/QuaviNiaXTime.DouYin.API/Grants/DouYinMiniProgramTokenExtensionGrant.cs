/*
 * Adds a custom OpenIddict token grant that signs a DouYin mini-program user in from a login code,
 * an optional inviter and an application client id. It finds or builds the user through the users
 * service, turns that user into a claims principal through the grant service, and copies in the
 * request's scopes and the resources those scopes map to. Lookup or principal failures become a
 * Forbid carrying an error text, while a bad client id is thrown as an exception.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using OpenIddict.Abstractions;
using OpenIddict.Server.AspNetCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.OpenIddict.Controllers;
using Volo.Abp.OpenIddict.ExtensionGrantTypes;
using QuaviNia.XTime.DouYin.API.User;
using QuaviNia.XTime.DouYin.API.User.Public.Dtos;
using QuaviNia.XTime.Site.Exceptions;
using QuaviNia.XTime.Site.Grant;

namespace QuaviNia.XTime.DouYin.API.Grants;

public class DouYinMiniProgramTokenExtensionGrant : AbpOpenIdDictControllerBase, ITokenExtensionGrant, ITransientDependency
{
    private readonly IUsersPublicAppService _usersPublicAppService;

    private readonly IGrantPublicAppService _grantPublicAppService;

    /// <summary>
    /// Requests select this handler by sending this value as their grant type.
    /// </summary>
    public string Name => "DouYinMiniProgramGrantType";

    public DouYinMiniProgramTokenExtensionGrant(
        IUsersPublicAppService usersPublicAppService,
        IGrantPublicAppService grantPublicAppService
    )
    {
        _usersPublicAppService = usersPublicAppService;

        _grantPublicAppService = grantPublicAppService;
    }

    public async Task<IActionResult> HandleAsync(ExtensionGrantContext context)
    {
        // If Request is null, these three values are null and the client id check below rejects
        // the request.
        var code = context.Request?.GetParameter("code").ToString();

        var inviter = context.Request?.GetParameter("inviter").ToString();
        
        var applicationClientId = context.Request?.GetParameter("clientId").ToString();

        // TryParse leaves Guid.Empty on failure, so a missing, malformed or all-zero client id all
        // reach the throw below.
        Guid.TryParse(applicationClientId, out var guidApplication);

        if (guidApplication == Guid.Empty)
        {
            // This is thrown before the try block, so the caller sees an exception rather than a
            // Forbid result.
            throw new ParameterTypeErrorException(nameof(applicationClientId));
        }

        try
        {
            var user = await _usersPublicAppService
                .GetDouYinUser(new GetDouYinUserRequestDto()
                {
                    ApplicationClientId = guidApplication,
                    Inviter = inviter,
                    Code = code
                }).ConfigureAwait(false);

            // A null user or one with an empty Id is refused with a fixed error text.
            if (user == null || user.Id == Guid.Empty)
            {
                return Forbid(
                    authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                    properties: new Microsoft.AspNetCore.Authentication.AuthenticationProperties(
                        new Dictionary<string, string?>
                        {
                            [OpenIddictServerAspNetCoreConstants.Properties.Error] = "抖音快捷登录失败GetUser:"
                        }));
            }

            var principal = await _grantPublicAppService.CreateUserPrincipal(user, "USLOGININFO")
                .ConfigureAwait(false);

            // Scopes are taken from the request as sent and are not filtered here.
            principal.SetScopes(context.Request.GetScopes());

            principal.SetResources(await GetResourcesAsync(context.Request.GetScopes()).ConfigureAwait(false));

            // Claims are processed before SignIn so the issued tokens carry the final claim set.
            await OpenIddictClaimsPrincipalManager.HandleAsync(context.Request, principal).ConfigureAwait(false);

            return SignIn(
                principal,
                OpenIddictServerAspNetCoreDefaults.AuthenticationScheme);
        }
        catch (Exception ex)
        {
            return Forbid(
                authenticationSchemes: OpenIddictServerAspNetCoreDefaults.AuthenticationScheme,
                properties: new Microsoft.AspNetCore.Authentication.AuthenticationProperties(
                    new Dictionary<string, string?>
                    {
                        [OpenIddictServerAspNetCoreConstants.Properties.Error] = "抖音快捷登录失败:" +  ex.Message
                    }));
        }
    }
}
