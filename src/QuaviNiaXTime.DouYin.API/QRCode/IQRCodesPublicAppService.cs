/*
 * Contract taking a CreateQRCodeRequestDto and asynchronously returning a byte array.
 */
using QuaviNia.XTime.DouYin.API.QRCode.Public.Dtos;

namespace QuaviNia.XTime.DouYin.API.QRCode;

public interface IQRCodesPublicAppService
{
    Task<byte[]> CreateMiniProgramQRCodeUnlimitAsync(CreateQRCodeRequestDto input);
}
