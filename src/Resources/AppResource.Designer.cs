namespace RenreLia.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class AppResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RenreLia.Resources.AppResource", global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(AppResource)).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AddBooking_NoSeminarsFromTrack {
            get {
                return ResourceManager.GetString("AddBooking_NoSeminarsFromTrack", resourceCulture);
            }
        }
        
        public static string AddBooking_SelectFromTracksFirstMessage {
            get {
                return ResourceManager.GetString("AddBooking_SelectFromTracksFirstMessage", resourceCulture);
            }
        }
        
        public static string AddTopic_CharactersLeft {
            get {
                return ResourceManager.GetString("AddTopic_CharactersLeft", resourceCulture);
            }
        }
        
        public static string AddTopic_Post {
            get {
                return ResourceManager.GetString("AddTopic_Post", resourceCulture);
            }
        }
        
        public static string AddTopic_Title {
            get {
                return ResourceManager.GetString("AddTopic_Title", resourceCulture);
            }
        }
        
        public static string AddTopic_TopicRequired {
            get {
                return ResourceManager.GetString("AddTopic_TopicRequired", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_ChooseTimeSlot {
            get {
                return ResourceManager.GetString("ArrangeMeeting_ChooseTimeSlot", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_DayOfMeeting {
            get {
                return ResourceManager.GetString("ArrangeMeeting_DayOfMeeting", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_DayRequired {
            get {
                return ResourceManager.GetString("ArrangeMeeting_DayRequired", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_EndTimeError {
            get {
                return ResourceManager.GetString("ArrangeMeeting_EndTimeError", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_Invite {
            get {
                return ResourceManager.GetString("ArrangeMeeting_Invite", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_LocalizationRequired {
            get {
                return ResourceManager.GetString("ArrangeMeeting_LocalizationRequired", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_Notes {
            get {
                return ResourceManager.GetString("ArrangeMeeting_Notes", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_NoTimeSlots {
            get {
                return ResourceManager.GetString("ArrangeMeeting_NoTimeSlots", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_PlaceOfMeeting {
            get {
                return ResourceManager.GetString("ArrangeMeeting_PlaceOfMeeting", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_RequestSentPopupTitle {
            get {
                return ResourceManager.GetString("ArrangeMeeting_RequestSentPopupTitle", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_RequestSentToExhibitorPopupMessage {
            get {
                return ResourceManager.GetString("ArrangeMeeting_RequestSentToExhibitorPopupMessage", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_RequestSentToVisitorPopupMessage {
            get {
                return ResourceManager.GetString("ArrangeMeeting_RequestSentToVisitorPopupMessage", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_ScheduleMeeting {
            get {
                return ResourceManager.GetString("ArrangeMeeting_ScheduleMeeting", resourceCulture);
            }
        }
        
        public static string ArrangeMeeting_SelectAvailableMeeting {
            get {
                return ResourceManager.GetString("ArrangeMeeting_SelectAvailableMeeting", resourceCulture);
            }
        }
        
        public static string ArrangeMeetings_TimeSlotRequired {
            get {
                return ResourceManager.GetString("ArrangeMeetings_TimeSlotRequired", resourceCulture);
            }
        }
        
        public static string Attendees_FindPersonByFilters {
            get {
                return ResourceManager.GetString("Attendees_FindPersonByFilters", resourceCulture);
            }
        }
        
        public static string Attendees_FunctionalityNotAvailable {
            get {
                return ResourceManager.GetString("Attendees_FunctionalityNotAvailable", resourceCulture);
            }
        }
        
        public static string Attendees_LimitExceededMsg {
            get {
                return ResourceManager.GetString("Attendees_LimitExceededMsg", resourceCulture);
            }
        }
        
        public static string Attendees_LimitExceededTitle {
            get {
                return ResourceManager.GetString("Attendees_LimitExceededTitle", resourceCulture);
            }
        }
        
        public static string BusinessCard_Consent {
            get {
                return ResourceManager.GetString("BusinessCard_Consent", resourceCulture);
            }
        }
        
        public static string BusinessCard_ExplanationLabel {
            get {
                return ResourceManager.GetString("BusinessCard_ExplanationLabel", resourceCulture);
            }
        }
        
        public static string BusinessCard_Scan {
            get {
                return ResourceManager.GetString("BusinessCard_Scan", resourceCulture);
            }
        }
        
        public static string BusinessCard_Title {
            get {
                return ResourceManager.GetString("BusinessCard_Title", resourceCulture);
            }
        }
        
        public static string ChangeEvent_ChangeSelectedEvent {
            get {
                return ResourceManager.GetString("ChangeEvent_ChangeSelectedEvent", resourceCulture);
            }
        }
        
        public static string ChangeEvent_Hide {
            get {
                return ResourceManager.GetString("ChangeEvent_Hide", resourceCulture);
            }
        }
        
        public static string ChangeEvent_SelectAllEvents {
            get {
                return ResourceManager.GetString("ChangeEvent_SelectAllEvents", resourceCulture);
            }
        }
        
        public static string ChangeEvent_Title {
            get {
                return ResourceManager.GetString("ChangeEvent_Title", resourceCulture);
            }
        }
        
        public static string ChangeMeetingStatus_OtherLocation {
            get {
                return ResourceManager.GetString("ChangeMeetingStatus_OtherLocation", resourceCulture);
            }
        }
        
        public static string ChangeMeetingStatus_SelectLocation {
            get {
                return ResourceManager.GetString("ChangeMeetingStatus_SelectLocation", resourceCulture);
            }
        }
        
        public static string ChangeMeetingStatus_TypeLocation {
            get {
                return ResourceManager.GetString("ChangeMeetingStatus_TypeLocation", resourceCulture);
            }
        }
        
        public static string Community_Comments {
            get {
                return ResourceManager.GetString("Community_Comments", resourceCulture);
            }
        }
        
        public static string Community_CreateTopicDisabled {
            get {
                return ResourceManager.GetString("Community_CreateTopicDisabled", resourceCulture);
            }
        }
        
        public static string Community_LastActivity {
            get {
                return ResourceManager.GetString("Community_LastActivity", resourceCulture);
            }
        }
        
        public static string Community_Messages {
            get {
                return ResourceManager.GetString("Community_Messages", resourceCulture);
            }
        }
        
        public static string Community_YourChatList {
            get {
                return ResourceManager.GetString("Community_YourChatList", resourceCulture);
            }
        }
        
        public static string ContentCollect_LetsScan {
            get {
                return ResourceManager.GetString("ContentCollect_LetsScan", resourceCulture);
            }
        }
        
        public static string ContentCollect_ScannedExhibitors {
            get {
                return ResourceManager.GetString("ContentCollect_ScannedExhibitors", resourceCulture);
            }
        }
        
        public static string ContentCollect_SendContactDetails {
            get {
                return ResourceManager.GetString("ContentCollect_SendContactDetails", resourceCulture);
            }
        }
        
        public static string ContentCollect_SendContactDetailsToExhibitor {
            get {
                return ResourceManager.GetString("ContentCollect_SendContactDetailsToExhibitor", resourceCulture);
            }
        }
        
        public static string ContentCollect_Stand {
            get {
                return ResourceManager.GetString("ContentCollect_Stand", resourceCulture);
            }
        }
        
        public static string ContentCollect_YourList {
            get {
                return ResourceManager.GetString("ContentCollect_YourList", resourceCulture);
            }
        }
        
        public static string Documents_InvoiceNo {
            get {
                return ResourceManager.GetString("Documents_InvoiceNo", resourceCulture);
            }
        }
        
        public static string Documents_Title {
            get {
                return ResourceManager.GetString("Documents_Title", resourceCulture);
            }
        }
        
        public static string EventInfo_Title {
            get {
                return ResourceManager.GetString("EventInfo_Title", resourceCulture);
            }
        }
        
        public static string EventOffers_MissedOne {
            get {
                return ResourceManager.GetString("EventOffers_MissedOne", resourceCulture);
            }
        }
        
        public static string EventOffers_SwipeLeft {
            get {
                return ResourceManager.GetString("EventOffers_SwipeLeft", resourceCulture);
            }
        }
        
        public static string EventOffers_SwipeRight {
            get {
                return ResourceManager.GetString("EventOffers_SwipeRight", resourceCulture);
            }
        }
        
        public static string EventOffers_ViewAccepted {
            get {
                return ResourceManager.GetString("EventOffers_ViewAccepted", resourceCulture);
            }
        }
        
        public static string EventPlanner_Title {
            get {
                return ResourceManager.GetString("EventPlanner_Title", resourceCulture);
            }
        }
        
        public static string EventSelection_CurrentlyViewing {
            get {
                return ResourceManager.GetString("EventSelection_CurrentlyViewing", resourceCulture);
            }
        }
        
        public static string EventSelection_SelectedAllEvents {
            get {
                return ResourceManager.GetString("EventSelection_SelectedAllEvents", resourceCulture);
            }
        }
        
        public static string Exhibitor_EnterExhibitorName {
            get {
                return ResourceManager.GetString("Exhibitor_EnterExhibitorName", resourceCulture);
            }
        }
        
        public static string Exhibitor_SelectEvent {
            get {
                return ResourceManager.GetString("Exhibitor_SelectEvent", resourceCulture);
            }
        }
        
        public static string Exhibitor_ShowFavourite {
            get {
                return ResourceManager.GetString("Exhibitor_ShowFavourite", resourceCulture);
            }
        }
        
        public static string Exhibitor_Title {
            get {
                return ResourceManager.GetString("Exhibitor_Title", resourceCulture);
            }
        }
        
        public static string ExhibitorDetails_GoToMap {
            get {
                return ResourceManager.GetString("ExhibitorDetails_GoToMap", resourceCulture);
            }
        }
        
        public static string ExhibitorDetails_StandNumber {
            get {
                return ResourceManager.GetString("ExhibitorDetails_StandNumber", resourceCulture);
            }
        }
        
        public static string ExhibitorDetails_Title {
            get {
                return ResourceManager.GetString("ExhibitorDetails_Title", resourceCulture);
            }
        }
        
        public static string ExhibitorDetails_Website {
            get {
                return ResourceManager.GetString("ExhibitorDetails_Website", resourceCulture);
            }
        }
        
        public static string FavouriteExhibitors_Title {
            get {
                return ResourceManager.GetString("FavouriteExhibitors_Title", resourceCulture);
            }
        }
        
        public static string FilterByProducts_ChooseProduct {
            get {
                return ResourceManager.GetString("FilterByProducts_ChooseProduct", resourceCulture);
            }
        }
        
        public static string FloorPlan_ExplanationLabel {
            get {
                return ResourceManager.GetString("FloorPlan_ExplanationLabel", resourceCulture);
            }
        }
        
        public static string FloorPlan_NotAvailable {
            get {
                return ResourceManager.GetString("FloorPlan_NotAvailable", resourceCulture);
            }
        }
        
        public static string FloorPlan_Title {
            get {
                return ResourceManager.GetString("FloorPlan_Title", resourceCulture);
            }
        }
        
        public static string FullUserDetails_ChoosePhoto {
            get {
                return ResourceManager.GetString("FullUserDetails_ChoosePhoto", resourceCulture);
            }
        }
        
        public static string FullUserDetails_CompanyRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_CompanyRequired", resourceCulture);
            }
        }
        
        public static string FullUserDetails_EmailHasToBeCorrect {
            get {
                return ResourceManager.GetString("FullUserDetails_EmailHasToBeCorrect", resourceCulture);
            }
        }
        
        public static string FullUserDetails_EmailRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_EmailRequired", resourceCulture);
            }
        }
        
        public static string FullUserDetails_ErrorSave {
            get {
                return ResourceManager.GetString("FullUserDetails_ErrorSave", resourceCulture);
            }
        }
        
        public static string FullUserDetails_ForenameRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_ForenameRequired", resourceCulture);
            }
        }
        
        public static string FullUserDetails_JobTitleRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_JobTitleRequired", resourceCulture);
            }
        }
        
        public static string FullUserDetails_NoCamera {
            get {
                return ResourceManager.GetString("FullUserDetails_NoCamera", resourceCulture);
            }
        }
        
        public static string FullUserDetails_NoCameraAvailable {
            get {
                return ResourceManager.GetString("FullUserDetails_NoCameraAvailable", resourceCulture);
            }
        }
        
        public static string FullUserDetails_NoUpload {
            get {
                return ResourceManager.GetString("FullUserDetails_NoUpload", resourceCulture);
            }
        }
        
        public static string FullUserDetails_PickingNotSupported {
            get {
                return ResourceManager.GetString("FullUserDetails_PickingNotSupported", resourceCulture);
            }
        }
        
        public static string FullUserDetails_SurnameRequired {
            get {
                return ResourceManager.GetString("FullUserDetails_SurnameRequired", resourceCulture);
            }
        }
        
        public static string FullUserDetails_TakePhoto {
            get {
                return ResourceManager.GetString("FullUserDetails_TakePhoto", resourceCulture);
            }
        }
        
        public static string FullUserDetails_Title {
            get {
                return ResourceManager.GetString("FullUserDetails_Title", resourceCulture);
            }
        }
        
        public static string Global_Alert {
            get {
                return ResourceManager.GetString("Global_Alert", resourceCulture);
            }
        }
        
        public static string Global_BadgeType {
            get {
                return ResourceManager.GetString("Global_BadgeType", resourceCulture);
            }
        }
        
        public static string Global_CameraAndContactPermission {
            get {
                return ResourceManager.GetString("Global_CameraAndContactPermission", resourceCulture);
            }
        }
        
        public static string Global_CameraPermission {
            get {
                return ResourceManager.GetString("Global_CameraPermission", resourceCulture);
            }
        }
        
        public static string Global_CameraPermissionToScanBadge {
            get {
                return ResourceManager.GetString("Global_CameraPermissionToScanBadge", resourceCulture);
            }
        }
        
        public static string Global_Cancel {
            get {
                return ResourceManager.GetString("Global_Cancel", resourceCulture);
            }
        }
        
        public static string Global_Clear {
            get {
                return ResourceManager.GetString("Global_Clear", resourceCulture);
            }
        }
        
        public static string Global_Company {
            get {
                return ResourceManager.GetString("Global_Company", resourceCulture);
            }
        }
        
        public static string Global_Contact {
            get {
                return ResourceManager.GetString("Global_Contact", resourceCulture);
            }
        }
        
        public static string Global_Day {
            get {
                return ResourceManager.GetString("Global_Day", resourceCulture);
            }
        }
        
        public static string Global_Description {
            get {
                return ResourceManager.GetString("Global_Description", resourceCulture);
            }
        }
        
        public static string Global_Details {
            get {
                return ResourceManager.GetString("Global_Details", resourceCulture);
            }
        }
        
        public static string Global_Edit {
            get {
                return ResourceManager.GetString("Global_Edit", resourceCulture);
            }
        }
        
        public static string Global_Email {
            get {
                return ResourceManager.GetString("Global_Email", resourceCulture);
            }
        }
        
        public static string Global_Error {
            get {
                return ResourceManager.GetString("Global_Error", resourceCulture);
            }
        }
        
        public static string Global_Forename {
            get {
                return ResourceManager.GetString("Global_Forename", resourceCulture);
            }
        }
        
        public static string Global_GoBack {
            get {
                return ResourceManager.GetString("Global_GoBack", resourceCulture);
            }
        }
        
        public static string Global_HideFilter {
            get {
                return ResourceManager.GetString("Global_HideFilter", resourceCulture);
            }
        }
        
        public static string Global_InvalidQrCode {
            get {
                return ResourceManager.GetString("Global_InvalidQrCode", resourceCulture);
            }
        }
        
        public static string Global_JobTitle {
            get {
                return ResourceManager.GetString("Global_JobTitle", resourceCulture);
            }
        }
        
        public static string Global_Loading {
            get {
                return ResourceManager.GetString("Global_Loading", resourceCulture);
            }
        }
        
        public static string Global_Login {
            get {
                return ResourceManager.GetString("Global_Login", resourceCulture);
            }
        }
        
        public static string Global_Logout {
            get {
                return ResourceManager.GetString("Global_Logout", resourceCulture);
            }
        }
        
        public static string Global_Meeting {
            get {
                return ResourceManager.GetString("Global_Meeting", resourceCulture);
            }
        }
        
        public static string Global_Menu {
            get {
                return ResourceManager.GetString("Global_Menu", resourceCulture);
            }
        }
        
        public static string Global_Mobile {
            get {
                return ResourceManager.GetString("Global_Mobile", resourceCulture);
            }
        }
        
        public static string Global_New {
            get {
                return ResourceManager.GetString("Global_New", resourceCulture);
            }
        }
        
        public static string Global_No {
            get {
                return ResourceManager.GetString("Global_No", resourceCulture);
            }
        }
        
        public static string Global_NoInternetConnection {
            get {
                return ResourceManager.GetString("Global_NoInternetConnection", resourceCulture);
            }
        }
        
        public static string Global_Offline {
            get {
                return ResourceManager.GetString("Global_Offline", resourceCulture);
            }
        }
        
        public static string Global_OK {
            get {
                return ResourceManager.GetString("Global_OK", resourceCulture);
            }
        }
        
        public static string Global_PermissionNotGranted {
            get {
                return ResourceManager.GetString("Global_PermissionNotGranted", resourceCulture);
            }
        }
        
        public static string Global_PleaseWait {
            get {
                return ResourceManager.GetString("Global_PleaseWait", resourceCulture);
            }
        }
        
        public static string Global_Refresh {
            get {
                return ResourceManager.GetString("Global_Refresh", resourceCulture);
            }
        }
        
        public static string Global_RegCode {
            get {
                return ResourceManager.GetString("Global_RegCode", resourceCulture);
            }
        }
        
        public static string Global_Save {
            get {
                return ResourceManager.GetString("Global_Save", resourceCulture);
            }
        }
        
        public static string Global_Saved {
            get {
                return ResourceManager.GetString("Global_Saved", resourceCulture);
            }
        }
        
        public static string Global_Saving {
            get {
                return ResourceManager.GetString("Global_Saving", resourceCulture);
            }
        }
        
        public static string Global_Search {
            get {
                return ResourceManager.GetString("Global_Search", resourceCulture);
            }
        }
        
        public static string Global_SelectAll {
            get {
                return ResourceManager.GetString("Global_SelectAll", resourceCulture);
            }
        }
        
        public static string Global_Sending {
            get {
                return ResourceManager.GetString("Global_Sending", resourceCulture);
            }
        }
        
        public static string Global_Sent {
            get {
                return ResourceManager.GetString("Global_Sent", resourceCulture);
            }
        }
        
        public static string Global_ServiceUnavailable {
            get {
                return ResourceManager.GetString("Global_ServiceUnavailable", resourceCulture);
            }
        }
        
        public static string Global_Submit {
            get {
                return ResourceManager.GetString("Global_Submit", resourceCulture);
            }
        }
        
        public static string Global_Surname {
            get {
                return ResourceManager.GetString("Global_Surname", resourceCulture);
            }
        }
        
        public static string Global_TryAgain {
            get {
                return ResourceManager.GetString("Global_TryAgain", resourceCulture);
            }
        }
        
        public static string Global_UploadingPhoto {
            get {
                return ResourceManager.GetString("Global_UploadingPhoto", resourceCulture);
            }
        }
        
        public static string Global_Yes {
            get {
                return ResourceManager.GetString("Global_Yes", resourceCulture);
            }
        }
        
        public static string Home_Attendees {
            get {
                return ResourceManager.GetString("Home_Attendees", resourceCulture);
            }
        }
        
        public static string Home_BusinessCard {
            get {
                return ResourceManager.GetString("Home_BusinessCard", resourceCulture);
            }
        }
        
        public static string Home_Community {
            get {
                return ResourceManager.GetString("Home_Community", resourceCulture);
            }
        }
        
        public static string Home_EventInfo {
            get {
                return ResourceManager.GetString("Home_EventInfo", resourceCulture);
            }
        }
        
        public static string Home_ExhibitorOffer {
            get {
                return ResourceManager.GetString("Home_ExhibitorOffer", resourceCulture);
            }
        }
        
        public static string Home_ExhibitorsList {
            get {
                return ResourceManager.GetString("Home_ExhibitorsList", resourceCulture);
            }
        }
        
        public static string Home_FloorPlan {
            get {
                return ResourceManager.GetString("Home_FloorPlan", resourceCulture);
            }
        }
        
        public static string Home_MeetTheBuyer {
            get {
                return ResourceManager.GetString("Home_MeetTheBuyer", resourceCulture);
            }
        }
        
        public static string Home_Meetup {
            get {
                return ResourceManager.GetString("Home_Meetup", resourceCulture);
            }
        }
        
        public static string Home_MyEBadge {
            get {
                return ResourceManager.GetString("Home_MyEBadge", resourceCulture);
            }
        }
        
        public static string Home_Notifications {
            get {
                return ResourceManager.GetString("Home_Notifications", resourceCulture);
            }
        }
        
        public static string Home_Poll {
            get {
                return ResourceManager.GetString("Home_Poll", resourceCulture);
            }
        }
        
        public static string Home_Program {
            get {
                return ResourceManager.GetString("Home_Program", resourceCulture);
            }
        }
        
        public static string Home_Speakers {
            get {
                return ResourceManager.GetString("Home_Speakers", resourceCulture);
            }
        }
        
        public static string Home_Sponsor {
            get {
                return ResourceManager.GetString("Home_Sponsor", resourceCulture);
            }
        }
        
        public static string Home_Sponsors {
            get {
                return ResourceManager.GetString("Home_Sponsors", resourceCulture);
            }
        }
        
        public static string Home_Stream {
            get {
                return ResourceManager.GetString("Home_Stream", resourceCulture);
            }
        }
        
        public static string Home_Title {
            get {
                return ResourceManager.GetString("Home_Title", resourceCulture);
            }
        }
        
        public static string JourneyPlanner_Title {
            get {
                return ResourceManager.GetString("JourneyPlanner_Title", resourceCulture);
            }
        }
        
        public static string LoginRegistration_CreatingDatabase {
            get {
                return ResourceManager.GetString("LoginRegistration_CreatingDatabase", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadEventData {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadEventData", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingDocuments {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingDocuments", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingEventInfo {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingEventInfo", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingExhibitors {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingExhibitors", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingFavourites {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingFavourites", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingFloorPlan {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingFloorPlan", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingNotification {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingNotification", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingSeminars {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingSeminars", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingSeminarTheaters {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingSeminarTheaters", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingSeminarTracks {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingSeminarTracks", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingSpeakers {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingSpeakers", resourceCulture);
            }
        }
        
        public static string LoginRegistration_DownloadingTags {
            get {
                return ResourceManager.GetString("LoginRegistration_DownloadingTags", resourceCulture);
            }
        }
        
        public static string LoginRegistration_LoginUsingBadge {
            get {
                return ResourceManager.GetString("LoginRegistration_LoginUsingBadge", resourceCulture);
            }
        }
        
        public static string LoginRegistration_PasswordIsRequired {
            get {
                return ResourceManager.GetString("LoginRegistration_PasswordIsRequired", resourceCulture);
            }
        }
        
        public static string LoginRegistration_SurnameRegcodeValidation {
            get {
                return ResourceManager.GetString("LoginRegistration_SurnameRegcodeValidation", resourceCulture);
            }
        }
        
        public static string LoginRegistration_Tip {
            get {
                return ResourceManager.GetString("LoginRegistration_Tip", resourceCulture);
            }
        }
        
        public static string LoginRegistration_UsernameIsRequired {
            get {
                return ResourceManager.GetString("LoginRegistration_UsernameIsRequired", resourceCulture);
            }
        }
        
        public static string LoginRegistration_Welcome {
            get {
                return ResourceManager.GetString("LoginRegistration_Welcome", resourceCulture);
            }
        }
        
        public static string Meetup_Accept {
            get {
                return ResourceManager.GetString("Meetup_Accept", resourceCulture);
            }
        }
        
        public static string Meetup_Accepted {
            get {
                return ResourceManager.GetString("Meetup_Accepted", resourceCulture);
            }
        }
        
        public static string Meetup_All {
            get {
                return ResourceManager.GetString("Meetup_All", resourceCulture);
            }
        }
        
        public static string Meetup_ArrangeMeeting {
            get {
                return ResourceManager.GetString("Meetup_ArrangeMeeting", resourceCulture);
            }
        }
        
        public static string Meetup_Date {
            get {
                return ResourceManager.GetString("Meetup_Date", resourceCulture);
            }
        }
        
        public static string Meetup_Decline {
            get {
                return ResourceManager.GetString("Meetup_Decline", resourceCulture);
            }
        }
        
        public static string Meetup_Declined {
            get {
                return ResourceManager.GetString("Meetup_Declined", resourceCulture);
            }
        }
        
        public static string Meetup_DetermineDetails {
            get {
                return ResourceManager.GetString("Meetup_DetermineDetails", resourceCulture);
            }
        }
        
        public static string Meetup_End {
            get {
                return ResourceManager.GetString("Meetup_End", resourceCulture);
            }
        }
        
        public static string Meetup_FunctionalityNotAvailable {
            get {
                return ResourceManager.GetString("Meetup_FunctionalityNotAvailable", resourceCulture);
            }
        }
        
        public static string Meetup_Pending {
            get {
                return ResourceManager.GetString("Meetup_Pending", resourceCulture);
            }
        }
        
        public static string Meetup_SendMessage {
            get {
                return ResourceManager.GetString("Meetup_SendMessage", resourceCulture);
            }
        }
        
        public static string Meetup_Start {
            get {
                return ResourceManager.GetString("Meetup_Start", resourceCulture);
            }
        }
        
        public static string Meetup_StatusAccepted {
            get {
                return ResourceManager.GetString("Meetup_StatusAccepted", resourceCulture);
            }
        }
        
        public static string Meetup_StatusCancelled {
            get {
                return ResourceManager.GetString("Meetup_StatusCancelled", resourceCulture);
            }
        }
        
        public static string Meetup_StatusDeclined {
            get {
                return ResourceManager.GetString("Meetup_StatusDeclined", resourceCulture);
            }
        }
        
        public static string Meetup_StatusPending {
            get {
                return ResourceManager.GetString("Meetup_StatusPending", resourceCulture);
            }
        }
        
        public static string Meetup_YourMeetups {
            get {
                return ResourceManager.GetString("Meetup_YourMeetups", resourceCulture);
            }
        }
        
        public static string Menu_ContentCollect {
            get {
                return ResourceManager.GetString("Menu_ContentCollect", resourceCulture);
            }
        }
        
        public static string Menu_EditProfile {
            get {
                return ResourceManager.GetString("Menu_EditProfile", resourceCulture);
            }
        }
        
        public static string Menu_Favourite {
            get {
                return ResourceManager.GetString("Menu_Favourite", resourceCulture);
            }
        }
        
        public static string Menu_HomePage {
            get {
                return ResourceManager.GetString("Menu_HomePage", resourceCulture);
            }
        }
        
        public static string Menu_Poll {
            get {
                return ResourceManager.GetString("Menu_Poll", resourceCulture);
            }
        }
        
        public static string MenuPage_Welcome {
            get {
                return ResourceManager.GetString("MenuPage_Welcome", resourceCulture);
            }
        }
        
        public static string MyEBadge_PleasePresent {
            get {
                return ResourceManager.GetString("MyEBadge_PleasePresent", resourceCulture);
            }
        }
        
        public static string MyEBadge_RegistrationSponsor {
            get {
                return ResourceManager.GetString("MyEBadge_RegistrationSponsor", resourceCulture);
            }
        }
        
        public static string MyEBadge_Title {
            get {
                return ResourceManager.GetString("MyEBadge_Title", resourceCulture);
            }
        }
        
        public static string MyEBadge_YourEBadge {
            get {
                return ResourceManager.GetString("MyEBadge_YourEBadge", resourceCulture);
            }
        }
        
        public static string MyJourney_ExhibitorNotFound {
            get {
                return ResourceManager.GetString("MyJourney_ExhibitorNotFound", resourceCulture);
            }
        }
        
        public static string MyJourney_NotFound {
            get {
                return ResourceManager.GetString("MyJourney_NotFound", resourceCulture);
            }
        }
        
        public static string MyJourney_SeminarNotFound {
            get {
                return ResourceManager.GetString("MyJourney_SeminarNotFound", resourceCulture);
            }
        }
        
        public static string MyJourney_Title {
            get {
                return ResourceManager.GetString("MyJourney_Title", resourceCulture);
            }
        }
        
        public static string NoWifiPopup_CheckNetwork {
            get {
                return ResourceManager.GetString("NoWifiPopup_CheckNetwork", resourceCulture);
            }
        }
        
        public static string NoWifiPopup_YouHaveNoConnection {
            get {
                return ResourceManager.GetString("NoWifiPopup_YouHaveNoConnection", resourceCulture);
            }
        }
        
        public static string PhoneContacts_NotSaved {
            get {
                return ResourceManager.GetString("PhoneContacts_NotSaved", resourceCulture);
            }
        }
        
        public static string PhoneContacts_Primary {
            get {
                return ResourceManager.GetString("PhoneContacts_Primary", resourceCulture);
            }
        }
        
        public static string PhoneContacts_Saved {
            get {
                return ResourceManager.GetString("PhoneContacts_Saved", resourceCulture);
            }
        }
        
        public static string Poll_Title {
            get {
                return ResourceManager.GetString("Poll_Title", resourceCulture);
            }
        }
        
        public static string Poll_ValidationMessage {
            get {
                return ResourceManager.GetString("Poll_ValidationMessage", resourceCulture);
            }
        }
        
        public static string PollClosedMessage {
            get {
                return ResourceManager.GetString("PollClosedMessage", resourceCulture);
            }
        }
        
        public static string PollThankYouPageMessage {
            get {
                return ResourceManager.GetString("PollThankYouPageMessage", resourceCulture);
            }
        }
        
        public static string PollThankYouPageMessage_Day1 {
            get {
                return ResourceManager.GetString("PollThankYouPageMessage_Day1", resourceCulture);
            }
        }
        
        public static string PollThankYouPageMessage_Day2 {
            get {
                return ResourceManager.GetString("PollThankYouPageMessage_Day2", resourceCulture);
            }
        }
        
        public static string PollTopMessage {
            get {
                return ResourceManager.GetString("PollTopMessage", resourceCulture);
            }
        }
        
        public static string Profile_Title {
            get {
                return ResourceManager.GetString("Profile_Title", resourceCulture);
            }
        }
        
        public static string PushNotification_Title {
            get {
                return ResourceManager.GetString("PushNotification_Title", resourceCulture);
            }
        }
        
        public static string PushNotifications_HoursAgo {
            get {
                return ResourceManager.GetString("PushNotifications_HoursAgo", resourceCulture);
            }
        }
        
        public static string PushNotifications_MinutesAgo {
            get {
                return ResourceManager.GetString("PushNotifications_MinutesAgo", resourceCulture);
            }
        }
        
        public static string PushNotifications_Notification {
            get {
                return ResourceManager.GetString("PushNotifications_Notification", resourceCulture);
            }
        }
        
        public static string PushNotifications_Yesterday {
            get {
                return ResourceManager.GetString("PushNotifications_Yesterday", resourceCulture);
            }
        }
        
        public static string QuestionsNotAvailablePageMessage {
            get {
                return ResourceManager.GetString("QuestionsNotAvailablePageMessage", resourceCulture);
            }
        }
        
        public static string Rate_CannotRateOffline {
            get {
                return ResourceManager.GetString("Rate_CannotRateOffline", resourceCulture);
            }
        }
        
        public static string Rate_RateAndReview {
            get {
                return ResourceManager.GetString("Rate_RateAndReview", resourceCulture);
            }
        }
        
        public static string Scanner_BottomText {
            get {
                return ResourceManager.GetString("Scanner_BottomText", resourceCulture);
            }
        }
        
        public static string Scanner_TopText {
            get {
                return ResourceManager.GetString("Scanner_TopText", resourceCulture);
            }
        }
        
        public static string SearchByTheatre_ChooseTheatre {
            get {
                return ResourceManager.GetString("SearchByTheatre_ChooseTheatre", resourceCulture);
            }
        }
        
        public static string SearchByTrack_ChooseTrackBelow {
            get {
                return ResourceManager.GetString("SearchByTrack_ChooseTrackBelow", resourceCulture);
            }
        }
        
        public static string Seminar_Day {
            get {
                return ResourceManager.GetString("Seminar_Day", resourceCulture);
            }
        }
        
        public static string Seminar_EnterSeminarName {
            get {
                return ResourceManager.GetString("Seminar_EnterSeminarName", resourceCulture);
            }
        }
        
        public static string Seminar_OpenProceedings {
            get {
                return ResourceManager.GetString("Seminar_OpenProceedings", resourceCulture);
            }
        }
        
        public static string Seminar_Title {
            get {
                return ResourceManager.GetString("Seminar_Title", resourceCulture);
            }
        }
        
        public static string SeminarDetails_AddSeminar {
            get {
                return ResourceManager.GetString("SeminarDetails_AddSeminar", resourceCulture);
            }
        }
        
        public static string SeminarDetails_FullyBooked {
            get {
                return ResourceManager.GetString("SeminarDetails_FullyBooked", resourceCulture);
            }
        }
        
        public static string SeminarDetails_GoToBookingPage {
            get {
                return ResourceManager.GetString("SeminarDetails_GoToBookingPage", resourceCulture);
            }
        }
        
        public static string SeminarDetails_NoSpeakers {
            get {
                return ResourceManager.GetString("SeminarDetails_NoSpeakers", resourceCulture);
            }
        }
        
        public static string SeminarDetails_Programme {
            get {
                return ResourceManager.GetString("SeminarDetails_Programme", resourceCulture);
            }
        }
        
        public static string SeminarDetails_RegistrationBookingsLimitExceeded {
            get {
                return ResourceManager.GetString("SeminarDetails_RegistrationBookingsLimitExceeded", resourceCulture);
            }
        }
        
        public static string SeminarDetails_RemoveSeminar {
            get {
                return ResourceManager.GetString("SeminarDetails_RemoveSeminar", resourceCulture);
            }
        }
        
        public static string SeminarDetails_Seminar {
            get {
                return ResourceManager.GetString("SeminarDetails_Seminar", resourceCulture);
            }
        }
        
        public static string SeminarDetails_SeminarAdded {
            get {
                return ResourceManager.GetString("SeminarDetails_SeminarAdded", resourceCulture);
            }
        }
        
        public static string SeminarDetails_Speakers {
            get {
                return ResourceManager.GetString("SeminarDetails_Speakers", resourceCulture);
            }
        }
        
        public static string SeminarDetails_Title {
            get {
                return ResourceManager.GetString("SeminarDetails_Title", resourceCulture);
            }
        }
        
        public static string Speaker_EnterSpeakerName {
            get {
                return ResourceManager.GetString("Speaker_EnterSpeakerName", resourceCulture);
            }
        }
        
        public static string Speaker_Title {
            get {
                return ResourceManager.GetString("Speaker_Title", resourceCulture);
            }
        }
        
        public static string SpeakerDetails_End {
            get {
                return ResourceManager.GetString("SpeakerDetails_End", resourceCulture);
            }
        }
        
        public static string SpeakerDetails_NoSeminars {
            get {
                return ResourceManager.GetString("SpeakerDetails_NoSeminars", resourceCulture);
            }
        }
        
        public static string SpeakerDetails_Seminars {
            get {
                return ResourceManager.GetString("SpeakerDetails_Seminars", resourceCulture);
            }
        }
        
        public static string SpeakerDetails_Start {
            get {
                return ResourceManager.GetString("SpeakerDetails_Start", resourceCulture);
            }
        }
        
        public static string SpeakerDetails_Title {
            get {
                return ResourceManager.GetString("SpeakerDetails_Title", resourceCulture);
            }
        }
        
        public static string SponsorBannerRedirectPage_Title {
            get {
                return ResourceManager.GetString("SponsorBannerRedirectPage_Title", resourceCulture);
            }
        }
        
        public static string Topic_Description {
            get {
                return ResourceManager.GetString("Topic_Description", resourceCulture);
            }
        }
        
        public static string Topic_ICreatedTopic {
            get {
                return ResourceManager.GetString("Topic_ICreatedTopic", resourceCulture);
            }
        }
        
        public static string Topic_PostMessage {
            get {
                return ResourceManager.GetString("Topic_PostMessage", resourceCulture);
            }
        }
        
        public static string Topic_Send {
            get {
                return ResourceManager.GetString("Topic_Send", resourceCulture);
            }
        }
        
        public static string Topic_Title {
            get {
                return ResourceManager.GetString("Topic_Title", resourceCulture);
            }
        }
    }
}
