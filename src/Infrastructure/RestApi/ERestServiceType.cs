/*
 * Chooses which configured service URL a REST call goes to.
 */
namespace RenreLia.Infrastructure.RestApi
{
    public enum ERestServiceType
    {
        DefaultService,
        QueryService
    }
}
