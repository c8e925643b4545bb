/*
 * Wraps a SignalR hub connection and raises OnDataReceived with each payload pushed under the
 * "SendMessage" name.
 */
using Microsoft.AspNet.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RenreLia.Services
{
    public class RClientCommon
    {
        private readonly HubConnection connection;
        private readonly IHubProxy proxy;

        /// <summary>
        /// The sender is this client; the argument is the dynamic payload as received.
        /// </summary>
        public event EventHandler<Object> OnDataReceived;

        public RClientCommon()
        {
            var session = new SessionManager();

            Dictionary<string, string> headers = new Dictionary<string, string>();
        }

        public async Task Connect()
        {
            await this.connection.Start();

            // The handler runs per incoming call; with no subscribers to OnDataReceived the
            // payload is simply dropped.
            this.proxy.On<dynamic>("SendMessage", data =>
            {
                if (this.OnDataReceived != null)
                {
                    this.OnDataReceived.Invoke(this, data);
                }
            });
        }
    }
}
