/*
 * Request data of a client id and code; the subclass adds an Inviter string.
 */
namespace QuaviNia.XTime.DouYin.API.User.Public.Dtos;

public class GetOpenIdRequestDto
{
    public Guid ApplicationClientId { get; set; }

    public string Code { get; set; }
}

public class GetDouYinUserRequestDto : GetOpenIdRequestDto
{
    public string Inviter { get; set; }
}
