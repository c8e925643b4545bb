/*
 * Sends JSON requests to a configured REST service and wraps each outcome in a RestResult, rather
 * than throwing on network, HTTP or parse failures. Each request method first checks device
 * connectivity. It then builds a fresh HttpClient with identification headers taken from the
 * configuration and the current session, sends the call and maps the response. Accepted status
 * codes are deserialized into the result, and any other status yields the reason phrase and status
 * code. Failures after the connectivity check are also broadcast through MessagingCenter under the
 * "Error" key. GetAsync and PutAsync are thin wrappers that unwrap the detailed results into a
 * plain value.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using RenreLia.Model;
using RenreLia.Resources;
using System.Net.Http.Headers;
using RenreLia.Infrastructure.RestApi;
using RenreLia.Infrastructure;
using RenreLia.Interfaces;

namespace RenreLia.Services
{
    /// <summary>
    /// Keeps no per-request state; the injected session and configuration are read again on every
    /// send, so header values reflect the session at the moment of the call.
    /// </summary>
    public class RestApiClient : IRestApiClient
    {
        private readonly ISessionManager _sessionManager;
        private readonly IConfiguration _configuration;
        private readonly ILoggerService _loggerService;

        /// <summary>
        /// Prefix for the fallback log entry written when the logger itself throws, giving for
        /// example "Error - logger crash - &lt;original message&gt; - inner exception - &lt;logger
        /// failure message&gt;".
        /// </summary>
        private readonly string errorMessageWhenLoggerCrashed = "Error - logger crash - ";

        public RestApiClient(ISessionManager sessionManager, IConfiguration configuration, ILoggerService loggerService)
        {
            _sessionManager = sessionManager;
            _configuration = configuration;
            _loggerService = loggerService;
        }

        /// <summary>
        /// Posts the request as JSON to ServiceUrl plus endpointName. Success requires status 200
        /// or 204, after which the body is deserialized into Result and IsSuccessHttpStatus is set.
        /// On every other path IsSuccessHttpStatus is not set and Message explains the failure.
        /// </summary>
        public async Task<RestResult<Response>> PostAsync<Response, Request>(string endpointName, Request request, bool includeLiveLeadsToken)
            where Response : class
        {
            // With no connectivity the method returns early with only a message, and unlike later
            // failures nothing is sent through MessagingCenter.
            if (!CrossConnectivity.Current.IsConnected)
            {
                return new RestResult<Response> { Message = AppResource.Global_NoInternetConnection };
            }

            // A new client is created for each call, so the headers added below apply only to this
            // request.
            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("RenreLiaId", _configuration.RenreLiaId.ToString());

            // ClientId is optional in the configuration, and the header is left off entirely when
            // it has no value.
            if (_configuration.ClientId.HasValue)
            {
                httpClient.DefaultRequestHeaders.Add("ClientId", _configuration.ClientId.Value.ToString());
            }

            // The null-conditional gives a null header value when no registration is in session,
            // instead of throwing.
            httpClient.DefaultRequestHeaders.Add("RegistrationId", _sessionManager.Registration?.RegistrationId.ToString());

            httpClient.DefaultRequestHeaders.Add("VenueId", _sessionManager.VenueId?.ToString());

            StringContent content = default(StringContent);
            // A null request leaves content null, so the POST carries no body.
            if (request != null)
            {
                content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            }

            HttpResponseMessage httpResponse = null;

            try
            {
                // Exceptions thrown while sending, such as network or timeout errors, land in the
                // catch below. An HTTP error status does not throw here and is handled after the
                // try.
                httpResponse = await httpClient.PostAsync(_configuration.ServiceUrl + endpointName, content);
            }
            catch (Exception ex)
            {
                // Logging is tried first. If the logger throws, one combined text entry is tried
                // instead, so the original failure message still gets recorded.
                try
                {
                    //try to log for further notifications and analysis
                    _loggerService.SaveLog(ex);
                }
                catch (Exception innerEx)
                {
                    _loggerService.SaveLog($"{errorMessageWhenLoggerCrashed}{ex.Message} - inner exception - {innerEx.Message}");
                }
                // Localized service-unavailable text plus a suffix that differs per failure
                // branch, so a reported message shows which step failed.
                var error = AppResource.Global_ServiceUnavailable + " (1x2)";
                MessagingCenter.Send(this, "Error", error);
                return new RestResult<Response> { Message = error };
            }
            
            // Both 204 and 200 count as success; other 2xx codes such as 201 fall to the error
            // branch.
            if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK
                || httpResponse.StatusCode == System.Net.HttpStatusCode.NoContent)
            {
                string responseContent = await httpResponse.Content.ReadAsStringAsync();

                try
                {
                    // A body that does not fit Response throws here and is reported as a failure,
                    // not returned as a partial result.
                    var response = JsonConvert.DeserializeObject<Response>(responseContent);
                    return new RestResult<Response>
                    {
                        IsSuccessHttpStatus = true,
                        Result = response
                    };
                }
                catch (Exception deserEx)
                {
                    // Uses the same two-step logging as the send failure, applied to the
                    // deserialization error.
                    try { 
                        //try to log for further notifications and analysis
                        _loggerService.SaveLog(deserEx);
                    }
                    catch (Exception innerEx)
                    {
                        _loggerService.SaveLog($"{errorMessageWhenLoggerCrashed}{deserEx.Message} - inner exception - {innerEx.Message}");
                    }
                    var error = AppResource.Global_ServiceUnavailable + " (1x3)";
                    MessagingCenter.Send(this, "Error", error);
                    return new RestResult<Response> { Message = error };
                }
            }
            else
            {
                // For error statuses the response body is logged for analysis before the reason
                // phrase is reported.
                string responseContent = await httpResponse.Content.ReadAsStringAsync();

                try
                {
                    _loggerService.SaveLog($"Response content: {responseContent}");
                }
                catch (Exception logEx)
                {
                    _loggerService.SaveLog($"{errorMessageWhenLoggerCrashed}{logEx.Message}");
                }

                // ReasonPhrase comes from the response status line, so a 404 gives a message such
                // as "Not Found (1x4)".
                var error = httpResponse.ReasonPhrase + " (1x4)";
                MessagingCenter.Send(this, "Error", error);
                // StatusCode is filled only on this path, which lets callers tell an HTTP
                // rejection from connectivity or parse failures, where it stays unset.
                return new RestResult<Response>
                {
                    StatusCode = httpResponse.StatusCode,
                    Message = error
                };
            }
        }

        /// <summary>
        /// Returns only the deserialized body. Any failure, including a bad status or a parse
        /// error, becomes null, so a caller cannot tell a failure from a success whose body
        /// deserialized to null.
        /// </summary>
        public async Task<TResponse> PutAsync<TResponse, Request>(string endpointName, Request request, bool includeLiveLeadsToken = false)
            where TResponse : class
        {
            var putResult = await PutAsyncWithDetails<TResponse, Request>(endpointName, request, includeLiveLeadsToken);

            return putResult?.IsSuccessHttpStatus == true
                ? putResult.Result
                : null;
        }

        /// <summary>
        /// Follows the same flow as PostAsync but uses PUT and does no logging. Caught exceptions
        /// are discarded and reported only through the message and MessagingCenter.
        /// </summary>
        public async Task<RestResult<Response>> PutAsyncWithDetails<Response, Request>(string endpointName, Request request, bool includeLiveLeadsToken)
            where Response : class
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return new RestResult<Response> { Message = AppResource.Global_NoInternetConnection };
            }

            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("RenreLiaId", _configuration.RenreLiaId.ToString());

            if (_configuration.ClientId.HasValue)
            {
                httpClient.DefaultRequestHeaders.Add("ClientId", _configuration.ClientId.Value.ToString());
            }

            httpClient.DefaultRequestHeaders.Add("RegistrationId", _sessionManager.Registration?.RegistrationId.ToString());

            httpClient.DefaultRequestHeaders.Add("VenueId", _sessionManager.VenueId?.ToString());

            // Unlike PostAsync, the request is serialized into a body even when it is null.
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

            HttpResponseMessage httpResponse;

            try
            {
                httpResponse = await httpClient.PutAsync(_configuration.ServiceUrl + endpointName, content);
            }
            catch(Exception)
            {
                // The exception itself is dropped, and only the localized text with its suffix
                // reaches the caller.
                var error = AppResource.Global_ServiceUnavailable + "  - (1x6)";
                MessagingCenter.Send(this, "Error", error);
                return new RestResult<Response> { Message = error };
            }

            if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK ||
                httpResponse.StatusCode == System.Net.HttpStatusCode.NoContent)
            {
                var responseContent = await httpResponse.Content.ReadAsStringAsync();

                try
                {
                    var response = JsonConvert.DeserializeObject<Response>(responseContent);
                    return new RestResult<Response>
                    {
                        IsSuccessHttpStatus = true,
                        Result = response
                    };
                }
                catch (Exception)
                {
                    var error = AppResource.Global_ServiceUnavailable + " - (1x7)";
                    MessagingCenter.Send(this, "Error", error);
                    return new RestResult<Response> { Message = error };
                }
            }
            else
            {
                var responseContent = await httpResponse.Content.ReadAsStringAsync();

                var error = httpResponse.ReasonPhrase + " - (1x8)";
                MessagingCenter.Send(this, "Error", error);
                return new RestResult<Response>
                {
                    StatusCode = httpResponse.StatusCode,
                    Message = error
                };
            }
        }

        /// <summary>
        /// GET counterpart whose base URL comes from GetServiceUrl for the chosen service type, so
        /// endpoints can sit on a service other than the default.
        /// </summary>
        public async Task<RestResult<TResponse>> GetAsyncWithDetails<TResponse>(string endpointName, ERestServiceType serviceType = ERestServiceType.DefaultService)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return new RestResult<TResponse> { Message = AppResource.Global_NoInternetConnection };
            }

            var httpClient = new HttpClient();
            httpClient.DefaultRequestHeaders.Add("RenreLiaId", _configuration.RenreLiaId.ToString());

            if (_configuration.ClientId.HasValue)
            {
                httpClient.DefaultRequestHeaders.Add("ClientId", _configuration.ClientId.Value.ToString());
            }

            httpClient.DefaultRequestHeaders.Add("RegistrationId", _sessionManager.Registration?.RegistrationId.ToString());

            httpClient.DefaultRequestHeaders.Add("VenueId", _sessionManager.VenueId?.ToString());


            HttpResponseMessage httpResponse;

            try
            {
                // Because the URL is resolved inside the try, an exception from GetServiceUrl is
                // also reported as service unavailable.
                var serviceUrl = _configuration.GetServiceUrl(serviceType);
                httpResponse = await httpClient.GetAsync(serviceUrl + endpointName);
            }
            catch(Exception)
            {
                var error = AppResource.Global_ServiceUnavailable + " - (1x10)";
                MessagingCenter.Send(this, "Error", error);
                return new RestResult<TResponse> { Message = error };
            }

            // Only 200 counts as success here, so a 204 from a GET goes to the error branch with
            // its reason phrase.
            if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
            {
                string responseContent = await httpResponse.Content.ReadAsStringAsync();

                try
                {
                    var response = JsonConvert.DeserializeObject<TResponse>(responseContent);
                    return new RestResult<TResponse>
                    {
                        IsSuccessHttpStatus = true,
                        Result = response
                    };
                }
                catch (Exception)
                {
                    var error = AppResource.Global_ServiceUnavailable + " - (1x11)";
                    MessagingCenter.Send(this, "Error", error);
                    return new RestResult<TResponse> { Message = error };
                }
            }
            else
            {
                string responseContent = await httpResponse.Content.ReadAsStringAsync();

                var error = httpResponse.ReasonPhrase + " - (1x12)";
                MessagingCenter.Send(this, "Error", error);
                return new RestResult<TResponse>
                {
                    StatusCode = httpResponse.StatusCode,
                    Message = error
                };
            }
        }

        /// <summary>
        /// Unwraps GetAsyncWithDetails and returns default(TResponse) on any failure. For value
        /// types this matches a real value: GetAsync&lt;int&gt; returns 0 both on failure and when
        /// the service returns 0.
        /// </summary>
        public async Task<TResponse> GetAsync<TResponse>(string endpointName, ERestServiceType serviceType = ERestServiceType.DefaultService)
        {
            var getResult = await GetAsyncWithDetails<TResponse>(endpointName, serviceType);

            return getResult?.IsSuccessHttpStatus == true
                ? getResult.Result
                : default(TResponse);
        }
    }
}
