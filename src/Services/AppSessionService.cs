/*
 * Keeps the stored app-session record in step with the RenreLiaId from configuration. The session
 * manager logs the user out whenever that record is written. The returned flag tells callers
 * whether a logout happened.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using RenreLia.Infrastructure;
using RenreLia.Infrastructure.DataAccess;
using RenreLia.Interfaces;
using RenreLia.Model.AppSession;

namespace RenreLia.Services
{
    public class AppSessionService : IAppSessionService
    {
        private readonly ISessionManager _sessionManager;
        private readonly IRepository<AppSession> _appSessionRepository;
        private IConfiguration _configuration;
        public AppSessionService(ISessionManager sessionManager, 
            IRepository<AppSession> appSessionRepository, 
            IConfiguration configuration)
        {
            _sessionManager = sessionManager;
            _appSessionRepository = appSessionRepository;
            _configuration = configuration;
        }

       

        public async Task<bool> RefreshAppVersion()
        {
            var appSessions = await _appSessionRepository.GetAll();
            // With exactly one row, the row is replaced only when its id differs from
            // configuration. A matching id changes nothing and falls through to false.
            if (appSessions.Count == 1)
            {
                var appSessionInDatabase = appSessions.Single();
                if (appSessionInDatabase.RenreLiaId != _configuration.RenreLiaId)
                {
                    // The delete runs before the save so the table ends with just the new row.
                    // That keeps the count at one for the next call.
                    await _appSessionRepository.Delete(appSessionInDatabase);
                    await _appSessionRepository.SaveOrUpdate(new AppSession { RenreLiaId = _configuration.RenreLiaId } );
                    _sessionManager.Logout();

                    return true;


                }
            }
            else
            {
                // This branch covers zero rows and more than one row. A new row is saved and the
                // session is ended without comparing ids.
                await _appSessionRepository.SaveOrUpdate(new AppSession { RenreLiaId = _configuration.RenreLiaId } );
                _sessionManager.Logout();

                return true;

            }
            return false;



        }
    }
}
