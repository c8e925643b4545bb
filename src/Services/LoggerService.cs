/*
 * Sends log entries over HTTP to the configured service's Logger/SaveLog endpoint, using one
 * HttpClient whose identifying headers are set once in the constructor. Both SaveLog overloads
 * build the same request shape and share one private sender, so plain messages and exceptions
 * reach the server as the same JSON type.
 */
using System;
using System.Net.Http;
using System.Text;
using RenreLia.Infrastructure;
using RenreLia.Interfaces;
using RenreLia.Model.Logger;
using Newtonsoft.Json;

namespace RenreLia.Services
{
    public class LoggerService : ILoggerService
    {
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Created per LoggerService instance rather than injected, so its default headers belong
        /// to this logger alone.
        /// </summary>
        private readonly HttpClient _client;

        public LoggerService(IConfiguration configuration, ISessionManager sessionManager)
        {
            _configuration = configuration;
            _client = new HttpClient();

            _client.DefaultRequestHeaders.Add("RenreLiaId", configuration.RenreLiaId.ToString());

            // ClientId is sent only when configured; RenreLiaId and RegistrationId are always
            // added.
            if (_configuration.ClientId != null)
                _client.DefaultRequestHeaders.Add("ClientId", _configuration.ClientId.ToString());

            // Read only at construction, so a registration set on the session manager later is not
            // reflected in the header; with no registration, the header value is null.
            _client.DefaultRequestHeaders.Add("RegistrationId", sessionManager.Registration?.RegistrationId.ToString());
        }

        public void SaveLog(Exception exception)
        {
            var logMethodWithExceptionRequest = new LogMethodWithExceptionRequest
            {
                ExceptionMessage = exception.Message,
                ExceptionStackTrace = exception.StackTrace
            };

            SendLogRequest(logMethodWithExceptionRequest);
        }

        /// <summary>
        /// The message goes into ExceptionMessage and the stack trace is left unset, so text-only
        /// entries share the exception request type.
        /// </summary>
        public void SaveLog(string message)
        {
            var logMethodWithExceptionRequest = new LogMethodWithExceptionRequest
            {
                ExceptionMessage = message
            };

            SendLogRequest(logMethodWithExceptionRequest);
        }

        private void SendLogRequest(LogMethodWithExceptionRequest logMethodWithExceptionRequest)
        {
            var content = new StringContent(JsonConvert.SerializeObject(logMethodWithExceptionRequest),
                                    Encoding.UTF8,
                                    "application/json");

            // The returned task is not awaited, so SaveLog returns before the request finishes and
            // any send failure is not seen by the caller.
            _client.PostAsync(_configuration.ServiceUrl + "Logger/SaveLog", content);
        }
    }
}
