/*
 * Exposes mini-program QR code creation over HTTP and passes each request to the QR code service.
 */
using QuaviNia.XTime.DouYin.API.QRCode;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Volo.Abp;
using QuaviNia.XTime.DouYin.API.User.Public.Dtos;
using QuaviNia.XTime.DouYin.API.QRCode.Public.Dtos;

namespace QuaviNia.XTime.DouYin.API.QRCode;

[RemoteService(IsEnabled = true, Name = "API")]
[Area("aPI")]
[Route($"api/douyin-api/public/qr-code")]
public class QRCodesPublicController : APIController
{
    private readonly IQRCodesPublicAppService _qrCodesPublicAppService;

    public QRCodesPublicController(
        IQRCodesPublicAppService qrCodesPublicAppService
        )
    {
        _qrCodesPublicAppService = qrCodesPublicAppService;
    }

    [HttpPost]
    [Route("create-qr-code")]
    public async Task<byte[]> CreateMiniProgramQRCodeUnlimitAsync(CreateQRCodeRequestDto input)
    {
        return await _qrCodesPublicAppService.CreateMiniProgramQRCodeUnlimitAsync(input).ConfigureAwait(false);
    }
}
