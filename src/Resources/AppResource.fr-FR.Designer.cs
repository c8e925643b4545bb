namespace RenreLia.Resources {
    using System;
    
    
    /// <summary>
    ///  Une classe fortement typée de ressources, pour la consultation de chaînes localisées, etc.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis exécutez à nouveau ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResource_fr_FR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResource_fr_FR() {
        }
        
        /// <summary>
        ///  Retourne l'instance ResourceManager avec mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.Equals(null, resourceMan)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenreLia.Resources.AppResource.fr-FR", global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(AppResource_fr_FR)).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///  les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Connexion.
        /// </summary>
        internal static string Global_Login {
            get {
                return ResourceManager.GetString("Global_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Entrez votre surnom et votre numéro d&apos;enregistrement.
        /// </summary>
        internal static string LoginRegistration_Tip {
            get {
                return ResourceManager.GetString("LoginRegistration_Tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Aucune connexion internet.
        /// </summary>
        internal static string Global_NoInternetConnection {
            get {
                return ResourceManager.GetString("Global_NoInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à chargement....
        /// </summary>
        internal static string Global_Loading {
            get {
                return ResourceManager.GetString("Global_Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à SVP entrer votre surnom et numéro d&apos;enregistrement reçu dans le Mail, ou vous pouvez scanner le code à barre sur votre badge.
        /// </summary>
        internal static string LoginRegistration_SurnameRegcodeValidation {
            get {
                return ResourceManager.GetString("LoginRegistration_SurnameRegcodeValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Un Nom est requis.
        /// </summary>
        internal static string LoginRegistration_UsernameIsRequired {
            get {
                return ResourceManager.GetString("LoginRegistration_UsernameIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à la saisie du mot de passe est obligatoire.
        /// </summary>
        internal static string LoginRegistration_PasswordIsRequired {
            get {
                return ResourceManager.GetString("LoginRegistration_PasswordIsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Vous pouvez scanner les cartes d&apos;affaire pour les stocker dans le smartphone.
        ///Cela nécessitera de saisir votre mot de passe pour éviter l&apos;accès aux autres utilisateurs.
        ///(Normalement les participants scannent les cartes de visite des exposants) ..
        /// </summary>
        internal static string BusinessCard_ExplanationLabel {
            get {
                return ResourceManager.GetString("BusinessCard_ExplanationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Accepter les conditions d&apos;utilisation.
        /// </summary>
        internal static string BusinessCard_Consent {
            get {
                return ResourceManager.GetString("BusinessCard_Consent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Numériser.
        /// </summary>
        internal static string BusinessCard_Scan {
            get {
                return ResourceManager.GetString("BusinessCard_Scan", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Carte de visite.
        /// </summary>
        internal static string BusinessCard_Title {
            get {
                return ResourceManager.GetString("BusinessCard_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Info.
        /// </summary>
        internal static string EventInfo_Title {
            get {
                return ResourceManager.GetString("EventInfo_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Rafrâichir.
        /// </summary>
        internal static string Global_Refresh {
            get {
                return ResourceManager.GetString("Global_Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Détails de l&apos;exposant.
        /// </summary>
        internal static string ExhibitorDetails_Title {
            get {
                return ResourceManager.GetString("ExhibitorDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Aller au plan.
        /// </summary>
        internal static string ExhibitorDetails_GoToMap {
            get {
                return ResourceManager.GetString("ExhibitorDetails_GoToMap", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Stand n°.
        /// </summary>
        internal static string ExhibitorDetails_StandNumber {
            get {
                return ResourceManager.GetString("ExhibitorDetails_StandNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Exposants.
        /// </summary>
        internal static string Exhibitor_Title {
            get {
                return ResourceManager.GetString("Exhibitor_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Rechercher.
        /// </summary>
        internal static string Global_Search {
            get {
                return ResourceManager.GetString("Global_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Site Web.
        /// </summary>
        internal static string ExhibitorDetails_Website {
            get {
                return ResourceManager.GetString("ExhibitorDetails_Website", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Saisissez le nom de l&apos;exposant.
        /// </summary>
        internal static string Exhibitor_EnterExhibitorName {
            get {
                return ResourceManager.GetString("Exhibitor_EnterExhibitorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Exposants favoris.
        /// </summary>
        internal static string FavouriteExhibitors_Title {
            get {
                return ResourceManager.GetString("FavouriteExhibitors_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Favoris.
        /// </summary>
        internal static string Favourite_Title {
            get {
                return ResourceManager.GetString("Favourite_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Jour.
        /// </summary>
        internal static string Global_Day {
            get {
                return ResourceManager.GetString("Global_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Séminaires favoris.
        /// </summary>
        internal static string FavouriteSeminars_Title {
            get {
                return ResourceManager.GetString("FavouriteSeminars_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Appuyer sur un stand pour voir les détails de l&apos;exposant qui y est situé.
        /// </summary>
        internal static string FloorPlan_ExplanationLabel {
            get {
                return ResourceManager.GetString("FloorPlan_ExplanationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Plans de masse.
        /// </summary>
        internal static string FloorPlan_Title {
            get {
                return ResourceManager.GetString("FloorPlan_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Mon E-Badge.
        /// </summary>
        internal static string MyEBadge_Title {
            get {
                return ResourceManager.GetString("MyEBadge_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Vous n&apos;avez pas de connexion.
        /// </summary>
        internal static string NoWifiPopup_YouHaveNoConnection {
            get {
                return ResourceManager.GetString("NoWifiPopup_YouHaveNoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Veuillez vérifier votre connexion internet est active,.
        /// </summary>
        internal static string NoWifiPopup_CheckNetwork {
            get {
                return ResourceManager.GetString("NoWifiPopup_CheckNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        internal static string Global_Cancel {
            get {
                return ResourceManager.GetString("Global_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Choisir un photo.
        /// </summary>
        internal static string FullUserDetails_ChoosePhoto {
            get {
                return ResourceManager.GetString("FullUserDetails_ChoosePhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Prendre des photos.
        /// </summary>
        internal static string FullUserDetails_TakePhoto {
            get {
                return ResourceManager.GetString("FullUserDetails_TakePhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Détails de l&apos;utilisateur.
        /// </summary>
        internal static string FullUserDetails_Title {
            get {
                return ResourceManager.GetString("FullUserDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Prénom.
        /// </summary>
        internal static string Global_Forename {
            get {
                return ResourceManager.GetString("Global_Forename", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Nom de famille.
        /// </summary>
        internal static string Global_Surname {
            get {
                return ResourceManager.GetString("Global_Surname", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Profession.
        /// </summary>
        internal static string Global_JobTitle {
            get {
                return ResourceManager.GetString("Global_JobTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Société.
        /// </summary>
        internal static string Global_Company {
            get {
                return ResourceManager.GetString("Global_Company", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléphone portable.
        /// </summary>
        internal static string Global_Mobile {
            get {
                return ResourceManager.GetString("Global_Mobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Adresse courriel.
        /// </summary>
        internal static string Global_Email {
            get {
                return ResourceManager.GetString("Global_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Sauvegarder.
        /// </summary>
        internal static string Global_Save {
            get {
                return ResourceManager.GetString("Global_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Documents.
        /// </summary>
        internal static string Documents_Title {
            get {
                return ResourceManager.GetString("Documents_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Facture N°.
        /// </summary>
        internal static string Documents_InvoiceNo {
            get {
                return ResourceManager.GetString("Documents_InvoiceNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Mon itinéraire.
        /// </summary>
        internal static string MyJourney_Title {
            get {
                return ResourceManager.GetString("MyJourney_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Détails du séminaire.
        /// </summary>
        internal static string SeminarDetails_Title {
            get {
                return ResourceManager.GetString("SeminarDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Conférenciers.
        /// </summary>
        internal static string SeminarDetails_Speakers {
            get {
                return ResourceManager.GetString("SeminarDetails_Speakers", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Aucun conférencier.
        /// </summary>
        internal static string SeminarDetails_NoSpeakers {
            get {
                return ResourceManager.GetString("SeminarDetails_NoSpeakers", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Entrer le nom du séminaire.
        /// </summary>
        internal static string Seminar_EnterSeminarName {
            get {
                return ResourceManager.GetString("Seminar_EnterSeminarName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Séminaires.
        /// </summary>
        internal static string Seminar_Title {
            get {
                return ResourceManager.GetString("Seminar_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Notifications.
        /// </summary>
        internal static string PushNotification_Title {
            get {
                return ResourceManager.GetString("PushNotification_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Détails du conférencier.
        /// </summary>
        internal static string SpeakerDetails_Title {
            get {
                return ResourceManager.GetString("SpeakerDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Séminaires.
        /// </summary>
        internal static string SpeakerDetails_Seminars {
            get {
                return ResourceManager.GetString("SpeakerDetails_Seminars", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Aucun séminaire.
        /// </summary>
        internal static string SpeakerDetails_NoSeminars {
            get {
                return ResourceManager.GetString("SpeakerDetails_NoSeminars", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Conférenciers.
        /// </summary>
        internal static string Speaker_Title {
            get {
                return ResourceManager.GetString("Speaker_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Entrer un nom de conférencier.
        /// </summary>
        internal static string Speaker_EnterSpeakerName {
            get {
                return ResourceManager.GetString("Speaker_EnterSpeakerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Accueil.
        /// </summary>
        internal static string Home_Title {
            get {
                return ResourceManager.GetString("Home_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Liste des exposants.
        /// </summary>
        internal static string Home_ExhibitorsList {
            get {
                return ResourceManager.GetString("Home_ExhibitorsList", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Programme.
        /// </summary>
        internal static string Home_Program {
            get {
                return ResourceManager.GetString("Home_Program", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Conférenciers.
        /// </summary>
        internal static string Home_Speakers {
            get {
                return ResourceManager.GetString("Home_Speakers", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Plan du site.
        /// </summary>
        internal static string Home_FloorPlan {
            get {
                return ResourceManager.GetString("Home_FloorPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Infos importantes.
        /// </summary>
        internal static string Home_EventInfo {
            get {
                return ResourceManager.GetString("Home_EventInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Carte de visite.
        /// </summary>
        internal static string Home_BusinessCard {
            get {
                return ResourceManager.GetString("Home_BusinessCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Notifications.
        /// </summary>
        internal static string Home_Notifications {
            get {
                return ResourceManager.GetString("Home_Notifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Mon E-Badge.
        /// </summary>
        internal static string Home_MyEBadge {
            get {
                return ResourceManager.GetString("Home_MyEBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Menu.
        /// </summary>
        internal static string Global_Menu {
            get {
                return ResourceManager.GetString("Global_Menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Modifier le profil.
        /// </summary>
        internal static string Menu_EditProfile {
            get {
                return ResourceManager.GetString("Menu_EditProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Déconnexion.
        /// </summary>
        internal static string Global_Logout {
            get {
                return ResourceManager.GetString("Global_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Soumettre.
        /// </summary>
        internal static string Global_Submit {
            get {
                return ResourceManager.GetString("Global_Submit", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Evaluer et critiquer.
        /// </summary>
        internal static string Rate_RateAndReview {
            get {
                return ResourceManager.GetString("Rate_RateAndReview", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Hors ligne.
        /// </summary>
        internal static string Global_Offline {
            get {
                return ResourceManager.GetString("Global_Offline", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à OK.
        /// </summary>
        internal static string Global_OK {
            get {
                return ResourceManager.GetString("Global_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Vous ne pouvez pas évaluer ou critiquer les séminaires quand vous êtes hors ligne, de l&apos;évaluation et l&apos;examen dans la composante Mon itinéraire quand vous êtes en ligne || Vous ne pouvez pas évaluer ou critiquer les séminaires en mode hors ligne.
        /// </summary>
        internal static string Rate_CannotRateOffline {
            get {
                return ResourceManager.GetString("Rate_CannotRateOffline", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Pas d&apos;appareil photo !.
        /// </summary>
        internal static string FullUserDetails_NoCamera {
            get {
                return ResourceManager.GetString("FullUserDetails_NoCamera", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Aucun appareil photo disponible !.
        /// </summary>
        internal static string FullUserDetails_NoCameraAvailable {
            get {
                return ResourceManager.GetString("FullUserDetails_NoCameraAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Mise en sauvegarde.
        /// </summary>
        internal static string Global_Saving {
            get {
                return ResourceManager.GetString("Global_Saving", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Votre photo ne peut pas être téléchargée sur l&apos;application mobile, ceci est causé par l&apos;une des raisons suivantes, la taille de l&apos;image est trop petite ou c&apos;est une mauvaise connexion...
        ///SVP attendez quelques instant et essayez décharger de nouveau..
        /// </summary>
        internal static string FullUserDetails_NoUpload {
            get {
                return ResourceManager.GetString("FullUserDetails_NoUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Sélection de photo n&apos;est pas supporté !.
        /// </summary>
        internal static string FullUserDetails_PickingNotSupported {
            get {
                return ResourceManager.GetString("FullUserDetails_PickingNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Erreur !.
        /// </summary>
        internal static string Global_Error {
            get {
                return ResourceManager.GetString("Global_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Erreur en sauvegardant les changements, SVP vérifier de nouveau la détection internet, essayez de nouveau.
        /// </summary>
        internal static string FullUserDetails_ErrorSave {
            get {
                return ResourceManager.GetString("FullUserDetails_ErrorSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le champ Société ne peut pas être vide..
        /// </summary>
        internal static string FullUserDetails_CompanyRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_CompanyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le champs Profession ne peut pas être vide.
        /// </summary>
        internal static string FullUserDetails_JobTitleRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_JobTitleRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le Champs Prénom ne peut pas être vide.
        /// </summary>
        internal static string FullUserDetails_ForenameRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_ForenameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le Champ Nom de famille ne peut pas être vide.
        /// </summary>
        internal static string FullUserDetails_SurnameRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_SurnameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le champ Courriel ne peut pas être vide..
        /// </summary>
        internal static string FullUserDetails_EmailRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_EmailRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le champ courriel doit être correct..
        /// </summary>
        internal static string FullUserDetails_EmailHasToBeCorrect {
            get {
                return ResourceManager.GetString("FullUserDetails_EmailHasToBeCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Ouvrir les actes.
        /// </summary>
        internal static string Seminar_OpenProceedings {
            get {
                return ResourceManager.GetString("Seminar_OpenProceedings", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des exposants...
        /// </summary>
        internal static string LoginRegistration_DownloadingExhibitors {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingExhibitors", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des séminaires....
        /// </summary>
        internal static string LoginRegistration_DownloadingSeminars {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingSeminars", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des conférenciers...
        /// </summary>
        internal static string LoginRegistration_DownloadingSpeakers {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingSpeakers", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des infos importantes ...
        /// </summary>
        internal static string LoginRegistration_DownloadingEventInfo {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingEventInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des notifications...
        /// </summary>
        internal static string LoginRegistration_DownloadingNotification {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement du plans d&apos;étage...
        /// </summary>
        internal static string LoginRegistration_DownloadingFloorPlan {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingFloorPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des documents....
        /// </summary>
        internal static string LoginRegistration_DownloadingDocuments {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Création d&apos;une base de données.
        /// </summary>
        internal static string LoginRegistration_CreatingDatabase {
            get {
                return ResourceManager.GetString("LoginRegistration_CreatingDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Service indisponible | Service Indisponible.
        /// </summary>
        internal static string Global_ServiceUnavailable {
            get {
                return ResourceManager.GetString("Global_ServiceUnavailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Le code QR est hors de la zone de scan.
        /// </summary>
        internal static string Scanner_TopText {
            get {
                return ResourceManager.GetString("Scanner_TopText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Placez le QR code à l&apos;intérieur de la zone.
        /// </summary>
        internal static string Scanner_BottomText {
            get {
                return ResourceManager.GetString("Scanner_BottomText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Page d&apos;accueil.
        /// </summary>
        internal static string Menu_HomePage {
            get {
                return ResourceManager.GetString("Menu_HomePage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Favoris.
        /// </summary>
        internal static string Menu_Favourite {
            get {
                return ResourceManager.GetString("Menu_Favourite", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Profil.
        /// </summary>
        internal static string Profile_Title {
            get {
                return ResourceManager.GetString("Profile_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Code d&apos;enregistrement.
        /// </summary>
        internal static string Global_RegCode {
            get {
                return ResourceManager.GetString("Global_RegCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Non trouvé.
        /// </summary>
        internal static string MyJourney_ExhibitorNotFound {
            get {
                return ResourceManager.GetString("MyJourney_ExhibitorNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à - Non trouvé -.
        /// </summary>
        internal static string MyJourney_NotFound {
            get {
                return ResourceManager.GetString("MyJourney_NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Non trouvé.
        /// </summary>
        internal static string MyJourney_SeminarNotFound {
            get {
                return ResourceManager.GetString("MyJourney_SeminarNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Téléchargement des favoris en cours...
        /// </summary>
        internal static string LoginRegistration_DownloadingFavourites {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingFavourites", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Essayer encore.
        /// </summary>
        internal static string Global_TryAgain {
            get {
                return ResourceManager.GetString("Global_TryAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Revenir.
        /// </summary>
        internal static string Global_GoBack {
            get {
                return ResourceManager.GetString("Global_GoBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Ou, scanner votre badge en cliquant ici.
        /// </summary>
        internal static string LoginRegistration_LoginUsingBadge {
            get {
                return ResourceManager.GetString("LoginRegistration_LoginUsingBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Code non valide.
        /// </summary>
        internal static string Global_InvalidQrCode {
            get {
                return ResourceManager.GetString("Global_InvalidQrCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Pour interagir sur l&apos;application  en tant que participant, veuillez présenter ce code QR pour le scanner .
        /// </summary>
        internal static string MyEBadge_PleasePresent {
            get {
                return ResourceManager.GetString("MyEBadge_PleasePresent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Voici votre E-Badge.
        /// </summary>
        internal static string MyEBadge_YourEBadge {
            get {
                return ResourceManager.GetString("MyEBadge_YourEBadge", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Modifier.
        /// </summary>
        internal static string Global_Edit {
            get {
                return ResourceManager.GetString("Global_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Carte de visite stockée dans le smartphone.
        /// </summary>
        internal static string PhoneContacts_Saved {
            get {
                return ResourceManager.GetString("PhoneContacts_Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Carte de visite déja dans le smartphone.
        /// </summary>
        internal static string PhoneContacts_NotSaved {
            get {
                return ResourceManager.GetString("PhoneContacts_NotSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Générale.
        /// </summary>
        internal static string PhoneContacts_Primary {
            get {
                return ResourceManager.GetString("PhoneContacts_Primary", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Recherche une chaîne localisée semblable à Notification.
        /// </summary>
        internal static string PushNotifications_Notification {
            get {
                return ResourceManager.GetString("PushNotifications_Notification", resourceCulture);
            }
        }

        internal static string Global_Saved {
            get {
                return ResourceManager.GetString("Global_Saved", resourceCulture);
            }
        }
    }
}
