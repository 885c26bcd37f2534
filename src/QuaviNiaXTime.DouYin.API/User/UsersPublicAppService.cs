/*
 * Turns a DouYin login code into a local identity user. GetOpenId reads the ByteDance client
 * options from the configuration section DouYin:{ApplicationClientId} and exchanges the code for a
 * session. GetDouYinUser takes that session's OpenId, finds the user whose user name equals it or
 * creates one, and records the inviter claim only for a newly created user.
 */
using System.Security.Claims;
using Microsoft.AspNetCore.Identity;
using SKIT.FlurlHttpClient.ByteDance.MicroApp;
using SKIT.FlurlHttpClient.ByteDance.MicroApp.Models;
using Volo.Abp.DependencyInjection;
using QuaviNia.XTime.DouYin.API.User.Public.Dtos;
using IdentityUser = Volo.Abp.Identity.IdentityUser;

namespace QuaviNia.XTime.DouYin.API.User;

public interface IUsersPublicAppService
{
    Task<AppsJsCode2SessionV2Response> GetOpenId(GetOpenIdRequestDto input);

    Task<IdentityUser> GetDouYinUser(GetDouYinUserRequestDto input);
}

public class UsersPublicAppService(IConfiguration configuration, UserManager<IdentityUser> userManager)
    : IUsersPublicAppService, ITransientDependency
{
    public async Task<AppsJsCode2SessionV2Response> GetOpenId(GetOpenIdRequestDto input)
    {
        var options = configuration.GetSection($"DouYin:{input.ApplicationClientId}").Get<ByteDanceMicroAppClientOptions>();

        return await new ByteDanceMicroAppClient(options).ExecuteAppsJsCode2SessionV2Async(input.Code).ConfigureAwait(false);
    }

    public async Task<IdentityUser> GetDouYinUser(GetDouYinUserRequestDto input)
    {
        var openId = (await GetOpenId(input).ConfigureAwait(false)).OpenId;

        if (string.IsNullOrEmpty(openId))
        {
            // An error response carries no OpenId, so callers get null rather than a user.
            return null;
        }

        var user = await userManager.FindByNameAsync(openId).ConfigureAwait(false);

        if (user == null)
        {
            // The OpenId becomes the user name, so the next call finds this user; email is left
            // null.
            user = new IdentityUser(Guid.NewGuid(), openId, null);

            if (!(await userManager.CreateAsync(user).ConfigureAwait(false)).Succeeded)
            {
                return null;
            }

            // Existing users are returned unchanged, so a later inviter never overwrites or adds a
            // claim.
            if (!string.IsNullOrEmpty(input.Inviter))
            {
                await userManager.AddClaimAsync(user, new Claim("inviter", input.Inviter)).ConfigureAwait(false);
            }
        }

        return user;
    }
}
