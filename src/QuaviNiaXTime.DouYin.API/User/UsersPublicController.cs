/*
 * Exposes DouYin user lookups as GET endpoints that hand the request DTOs to the users service.
 */
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using SKIT.FlurlHttpClient.ByteDance.MicroApp.Models;
using Volo.Abp;
using Volo.Abp.Identity;
using QuaviNia.XTime.DouYin.API.User;
using QuaviNia.XTime.DouYin.API.User.Public.Dtos;

namespace QuaviNia.XTime.DouYin.API.User;

[RemoteService(IsEnabled = true, Name = "API")]
[Area("aPI")]
[Route($"api/douyin-api/public/users")]
public class UsersPublicController:APIController 
{
    private readonly IUsersPublicAppService _usersPublicAppService;

    public UsersPublicController(
        IUsersPublicAppService usersPublicAppService
    )
    { 
        _usersPublicAppService = usersPublicAppService;
    }

    [HttpGet]
    [Route("open-id")]
    public async Task<AppsJsCode2SessionV2Response> GetOpenId(GetOpenIdRequestDto input)
    {
        // The ByteDance code-to-session response is passed back as received, with no mapping.
        return await _usersPublicAppService.GetOpenId(input).ConfigureAwait(false);
    }

    [HttpGet]
    [Route("user-info")]
    public async Task<IdentityUserDto> GetDouYinUser(GetDouYinUserRequestDto input)
    {
        var user = await _usersPublicAppService.GetDouYinUser(input).ConfigureAwait(false);

        // Only Id and UserName are copied into the returned DTO, and a null user gives a null
        // result.
        return user == null ? null : new IdentityUserDto { Id = user.Id, UserName = user.UserName };
    }
}
