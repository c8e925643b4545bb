/*
 * Exposes the session's current registration to the badge screen. The barcode string is rebuilt on
 * every read: badge id, forename, surname and company are packed into a QrCode and passed through
 * QrCodeEncryptor.Encrypt. Name, company and registration code are read directly from the session.
 */
using RenreLia.Infrastructure.RestApi;
using RenreLia.Infrastructure.Scanner;
using RenreLia.Interfaces;

namespace RenreLia.ViewModel.MyEBadge
{
    public class MyEBadgeViewModel : BaseViewModel
    {
        private readonly ISessionManager _sessionManager;
        private readonly IConfigurationService _configurationService;
        private readonly IImageUriProvider _imageUriProvider;

        public MyEBadgeViewModel(ISessionManager sessionManager, IConfigurationService configurationService, IImageUriProvider imageUriProvider)
            : base(configurationService, sessionManager, true, true)
        {
            _sessionManager = sessionManager;
            _configurationService = configurationService;
            _imageUriProvider = imageUriProvider;
        }

        /// <summary>
        /// Because this is computed on each get, it reflects whatever registration the session
        /// holds at that moment, but no property change is raised when that changes.
        /// </summary>
        public string Barcode => QrCodeEncryptor.Encrypt(new QrCode()
        {
            BId = _sessionManager.Registration.BadgeId,
            F = _sessionManager.Registration.Forename,
            S = _sessionManager.Registration.Surname,
            CN = _sessionManager.Registration.Company

        });

        public string FullName => _sessionManager.Registration.FullName;
        public string Company => _sessionManager.Registration.Company;
        /// <summary>
        /// For example, a RegCode of "A1" is shown as "RegCode: A1".
        /// </summary>
        public string RegCode => "RegCode: " + _sessionManager.Registration.RegCode;
    }
}
