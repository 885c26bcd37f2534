/*
 * Plain request data carrying a client id, a path and an integer width.
 */
namespace QuaviNia.XTime.DouYin.API.QRCode.Public.Dtos;

public class CreateQRCodeRequestDto
{
    public Guid ApplicationClientId { get; set; }

    public string Path { get; set; }

    public int Width { get; set; }
}
