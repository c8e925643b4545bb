/*
 * Logs either an exception or a plain message.
 */
using System;
using RenreLia.Model.Logger;

namespace RenreLia.Interfaces
{
    public interface ILoggerService
    {
        void SaveLog(Exception exception);
        void SaveLog(string message);
    }
}
