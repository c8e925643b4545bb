/*
 * REST client contract. POST returns a result wrapper, PUT returns the bare response, and GET
 * reads from the default service or the query service.
 */
using System.Threading.Tasks;
using RenreLia.Model;

namespace RenreLia.Infrastructure.RestApi
{
    public interface IRestApiClient
    {
        Task<RestResult<Response>> PostAsync<Response, Request>(string endpointName, Request request, bool includeLiveLeadsToken = false)
            where Response : class;
        Task<TResponse> PutAsync<TResponse, Request>(string endpointName, Request request, bool includeLiveLeadsToken = false)
            where TResponse : class;
        Task<TResponse> GetAsync<TResponse>(string endpointName, ERestServiceType serviceType = ERestServiceType.DefaultService);
    }
}
