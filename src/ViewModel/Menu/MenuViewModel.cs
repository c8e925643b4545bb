/*
 * Builds the side-menu list of MasterPageItem entries from menu items stored in the local
 * database, or from a fixed default list when the database holds none. SyncMenuItems first
 * refreshes the stored menu data through the offline sync manager, but only while a connection is
 * available. BuildMenu then reads the database and replaces MasterPageItems as a whole, which
 * raises one change notification. GetNumberOfPendingMeetings reads MasterPageItems, so it needs a
 * built menu before it is called. Both build paths end the list with a logout entry that disables
 * the side menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Menu;
using RenreLia.Resources;
using RenreLia.Views.BusinessCard;
using RenreLia.Views.Community;
using RenreLia.Views.ContentCollect;
using RenreLia.Views.EventInfo;
using RenreLia.Views.EventOffers;
using RenreLia.Views.EventPlanner;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.FloorPlan;
using RenreLia.Views.Meetup;
using RenreLia.Views.MyEBadge;
using RenreLia.Views.PushNotification;
using RenreLia.Views.Speaker;
using Plugin.Connectivity;
using Xamarin.Forms;
using RenreLia.Views.Poll;
using RenreLia.Views.Program;
using RenreLia.Views.Attendees;
using RenreLia.Views.CustomPage;

namespace RenreLia.ViewModel.Menu
{
    public class MenuViewModel : BaseViewModel
    {
        /// <summary>
        /// The meetup service only supplies the pending-meeting count; the menu service is both the
        /// database source for BuildMenu and the entity set handed to the sync manager.
        /// </summary>
        private readonly IMeetupService _meetupService;
        private readonly IMenuService _menuService;
        private readonly IOfflineSyncManager _offlineSyncManager;

        private List<MasterPageItem> _masterPageItems;
        /// <summary>
        /// Only replacing the whole list raises a notification; changing an item or the list
        /// contents in place does not notify through this setter.
        /// </summary>
        public List<MasterPageItem> MasterPageItems
        {
            get
            {
                return _masterPageItems;
            }
            set
            {
                _masterPageItems = value;
                OnPropertyChanged();
            }
        }

        public MenuViewModel(IConfigurationService configurationService, ISessionManager sessionManager, IMeetupService meetupService, IMenuService menuService, IOfflineSyncManager offlineSyncManager) : base(configurationService, sessionManager, true, true)
        {
            this._meetupService = meetupService;
            this._menuService = menuService;
            this._offlineSyncManager = offlineSyncManager;
        }

        /// <summary>
        /// Fills the Meetup item's Label with a pending count. MasterPageItems must already be
        /// built, because FirstOrDefault on a null list throws. If the current menu has no item
        /// targeting MeetupPage, as with a database menu that lists no Meetup entry, nothing is
        /// fetched and nothing changes.
        /// </summary>
        public async Task GetNumberOfPendingMeetings()
        {
            var meetupPageItem = this.MasterPageItems.FirstOrDefault(x => x.TargetType == typeof(MeetupPage));
            if (meetupPageItem != null)
            {
                var numberOfNewMeets = await _meetupService.GetNoOfPendingMeetings();
                // Example: 3 pending meetings gives "<Global_New text> (3)". A count of 0 or below
                // clears the label instead of showing a zero.
                if (numberOfNewMeets > 0)
                {
                    meetupPageItem.Label = $"{AppResource.Global_New} ({numberOfNewMeets})";
                }
                else
                {
                    meetupPageItem.Label = string.Empty;   
                }
                // The name passed is "Label", and the notification is raised on this view model,
                // not on the MasterPageItem whose Label was changed.
                OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// When offline this returns at once without error, and a later BuildMenu works from
        /// whatever menu rows were stored by an earlier sync.
        /// </summary>
        public async Task SyncMenuItems()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await this._offlineSyncManager.SyncEntities(this._menuService); //Sync Dto's to SQLite
            }
        }

        /// <summary>
        /// Awaiting SyncMenuItems before this lets a fresh sync feed the read. The result is copied
        /// into a new list before it is checked. Zero stored rows selects the built-in default
        /// menu, and any rows at all switch fully to the database layout.
        /// </summary>
        public async Task BuildMenu()
        {
            var menuItems = new List<MenuItemDTO>(await _menuService.GetDbMenuItems());

            if (!menuItems.Any())
            {
                BuildDefaultMenu();
            }
            else
            {
                BuildMenuFromDataBase(menuItems);
            }
        }

        /// <summary>
        /// The database decides both which entries appear and their order; only the logout entry is
        /// always added here, after the rest.
        /// </summary>
        private void BuildMenuFromDataBase(List<MenuItemDTO> menuItems)
        {
            var masterPagesItems = new List<MasterPageItem>();

            // The sort runs before the null check. Rows with no MenuPosition are skipped, so they
            // never appear. Example: positions 2, null, 1 produce the items for 1 then 2, and the
            // null row is dropped.
            foreach (var menuItem in menuItems.OrderBy(x => x.MenuPosition))
            {
                if (menuItem.MenuPosition != null)
                {
                    var masterPageItem = BuildMasterPageItem(menuItem);
                    masterPagesItems.Add(masterPageItem);
                }
            }

            // Logout is appended last whatever the database holds, and DisableSideMenu is set on
            // it alone, so it never comes from a stored row.
            masterPagesItems.Add(new MasterPageItem() { Title = AppResource.Global_Logout, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.logout.png"), TargetType = typeof(RenreLia.Views.Login.LoginRegistrationPage), DisableSideMenu = true });
            // Assigning through the property raises a single change notification, and only once
            // the list is complete.
            MasterPageItems = masterPagesItems;
        }

        /// <summary>
        /// Maps one stored row to a menu entry by casting its TypeId to MenuItemType. Each known
        /// type sets a title, an embedded image resource and the page type to open. A TypeId that
        /// matches no case returns an entry with none of these set, and BuildMenuFromDataBase still
        /// adds that entry to the menu.
        /// </summary>
        private MasterPageItem BuildMasterPageItem(MenuItemDTO menuItem)
        {
            var masterPageItem = new MasterPageItem();
            // The cast does not check the value, so an id outside the enum values simply falls
            // through every case.
            switch ((MenuItemType)menuItem.TypeId)
            {
                case MenuItemType.Home:
                    masterPageItem.Title = AppResource.Menu_HomePage;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.home.png");
                    masterPageItem.TargetType = typeof(RenreLia.HomePage);
                    break;
                case MenuItemType.Exhibitor:
                    masterPageItem.Title = AppResource.Home_ExhibitorsList;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.exhibitor.png");
                    masterPageItem.TargetType = typeof(ExhibitorPage);
                    break;
                case MenuItemType.Speaker:
                    masterPageItem.Title = AppResource.Home_Speakers;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.speaker.png");
                    masterPageItem.TargetType = typeof(SpeakerPage);
                    break;
                case MenuItemType.Programme:
                    masterPageItem.Title = AppResource.Home_Program;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.programme.png");
                    masterPageItem.TargetType = typeof(SeminarPage);
                    break;
                case MenuItemType.EventInfo:
                    masterPageItem.Title = AppResource.Home_EventInfo;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.info.png");
                    masterPageItem.TargetType = typeof(EventInfoPage);
                    break;
                case MenuItemType.EventPlanner:
                    masterPageItem.Title = AppResource.Menu_Favourite;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.eventplanner.png");
                    masterPageItem.TargetType = typeof(EventPlannerTabbedPage);
                    break;
                case MenuItemType.Meetup:
                    masterPageItem.Title = AppResource.Home_Meetup;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.meetup.png");
                    masterPageItem.TargetType = typeof(MeetupPage);
                    break;
                case MenuItemType.PushNotification:
                    masterPageItem.Title = AppResource.Home_Notifications;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.notification.png");
                    masterPageItem.TargetType = typeof(PushNotificationPage);
                    break;
                case MenuItemType.FloorPlan:
                    masterPageItem.Title = AppResource.Home_FloorPlan;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.floorplan.png");
                    masterPageItem.TargetType = typeof(RenreLia.Views.FloorPlan.FloorPlan);
                    break;
                // Opens the same page as the Exhibitor case, told apart only by the true passed in
                // Params.
                case MenuItemType.MeetTheBuyer:
                    masterPageItem.Title = AppResource.Home_MeetTheBuyer;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.meet-buyer.png");
                    masterPageItem.TargetType = typeof(ExhibitorPage);
                    masterPageItem.Params = new object[] { true };
                    break;
                case MenuItemType.Community:
                    masterPageItem.Title = AppResource.Home_Community;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.bubbleSpeech.png");
                    masterPageItem.TargetType = typeof(CommunityPage);
                    break;
                case MenuItemType.BusinessCard:
                    masterPageItem.Title = AppResource.Home_BusinessCard;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.qrCode.png");
                    masterPageItem.TargetType = typeof(BusinessCardQrCodePage);
                    break;
                case MenuItemType.ContentCollect:
                    masterPageItem.Title = AppResource.Menu_ContentCollect;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.scan.png");
                    masterPageItem.TargetType = typeof(Views.ContentCollect.ContentCollect);
                    break;
                case MenuItemType.Attendees:
                    masterPageItem.Title = AppResource.Home_Attendees;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.attendees.png");
                    masterPageItem.TargetType = typeof(AttendeesPage);
                    break;
                case MenuItemType.EBadge:
                    masterPageItem.Title = AppResource.Home_MyEBadge;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.eBadge.png");
                    masterPageItem.TargetType = typeof(MyEBadgePage);
                    break;
                case MenuItemType.Poll:
                    masterPageItem.Title = AppResource.Home_Poll;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.poll.png");
                    masterPageItem.TargetType = typeof(PollPage);
                    break;
                // Sponsor opens the general CustomPage type and passes no Params.
                case MenuItemType.Sponsor:
                    masterPageItem.Title = AppResource.Home_Sponsor;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.sponsor.png");
                    masterPageItem.TargetType = typeof(Views.CustomPage.CustomPage);
                    break;
                case MenuItemType.ExhibitorOffer:
                    masterPageItem.Title = AppResource.Home_ExhibitorOffer;
                    masterPageItem.ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.event-offer.png");
                    masterPageItem.TargetType = typeof(EventOffersPage);
                    break;
            }
            return masterPageItem;
        }

        /// <summary>
        /// A fixed menu used only when the database holds no menu rows. Community comes first,
        /// ahead of Home, and the list has twelve entries. Meet the Buyer, Content Collect,
        /// Attendees, e-Badge, Poll, Sponsor and Exhibitor Offer are left out, so they appear only
        /// when stored rows list them.
        /// </summary>
        private void BuildDefaultMenu()
        {
            var masterPageItems = new List<MasterPageItem>();

            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_Community, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.bubbleSpeech.png"), TargetType = typeof(CommunityPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Menu_HomePage, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.home.png"), TargetType = typeof(RenreLia.HomePage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_ExhibitorsList, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.exhibitor.png"), TargetType = typeof(ExhibitorPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_Program, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.programme.png"), TargetType = typeof(SeminarPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_Speakers, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.speaker.png"), TargetType = typeof(SpeakerPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_FloorPlan, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.floorplan.png"), TargetType = typeof(RenreLia.Views.FloorPlan.FloorPlan) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_Meetup, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.meetup.png"), TargetType = typeof(MeetupPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Menu_Favourite, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.eventplanner.png"), TargetType = typeof(EventPlannerTabbedPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_EventInfo, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.info.png"), TargetType = typeof(EventInfoPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_Notifications, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.notification.png"), TargetType = typeof(PushNotificationPage) });
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Home_BusinessCard, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.qrCode.png"), TargetType = typeof(BusinessCardQrCodePage) });
            // As in the database path, logout is the last entry and the only one that disables the
            // side menu.
            masterPageItems.Add(new MasterPageItem { Title = AppResource.Global_Logout, ImageSource = ImageSource.FromResource("RenreLia.Images.Menu.logout.png"), TargetType = typeof(RenreLia.Views.Login.LoginRegistrationPage), DisableSideMenu = true });

            MasterPageItems = masterPageItems;
        }
    }
}
