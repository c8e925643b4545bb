/*
 * Drives an event app's home screen. The constructor wires fixed navigation commands.
 * BuildHomePage fills HomePageMenuEntries with tiles, taken either from menu items stored in the
 * local database or from a built-in eight-tile grid. SyncMenuItems refreshes the stored menu
 * through the offline sync manager when the device is online, so it belongs before BuildHomePage
 * when fresh data is wanted. GetNumberOfPendingMeetings reads HomePageMenuEntries, so
 * BuildHomePage must already have assigned that list; it then rewrites the meetup tile's label and
 * badge and the matching side-menu entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenreLia.Interfaces;
using RenreLia.Model;
using RenreLia.Model.Exhibitor;
using RenreLia.Model.Menu;
using RenreLia.Resources;
using RenreLia.Views.BusinessCard;
using RenreLia.Views.ChangeEvent;
using RenreLia.Views.EventInfo;
using RenreLia.Views.EventOffers;
using RenreLia.Views.EventPlanner;
using RenreLia.Views.Exhibitor;
using RenreLia.Views.FloorPlan;
using RenreLia.Views.Home;
using RenreLia.Views.Meetup;
using RenreLia.Views.MyEBadge;
using RenreLia.Views.Program;
using RenreLia.Views.Speaker;
using RenreLia.Views.Stream;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace RenreLia.ViewModel.HomePage
{
  /// <summary>
  /// All five services come in through the constructor and are never reassigned; navigation goes
  /// through _navigationManager.Navigation, and the menu service is both the data source for
  /// BuildHomePage and the entity set handed to the sync manager.
  /// </summary>
  public class HomePageViewModel : BaseViewModel
  {
    private readonly INavigationManager _navigationManager;
    private readonly IExhibitorService _exhibitorService;
    private readonly IMenuService _menuService;
    private readonly IMeetupService _meetupService;
    private readonly IOfflineSyncManager _offlineSyncManager;
    /// <summary>
    /// Backing field for NoOfPendingMeetings; GetNumberOfPendingMeetings writes it directly and
    /// then again through the property, so listeners still get a change notification.
    /// </summary>
    private int _noOfPendingMeetings;
    /// <summary>
    /// Stays null until BuildHomePage runs; it is always replaced as a whole list and never changed
    /// in place.
    /// </summary>
    private List<HomePageMenuEntry> _homePageMenuEntries;

    public HomePageViewModel(INavigationManager navigationManager,
      IExhibitorService exhibitorService,
      IConfigurationService configurationService,
      ISessionManager sessionManager,
      IMeetupService meetupService,
      IMenuService menuService,
      IOfflineSyncManager offlineSyncManager
    ) : base(configurationService, sessionManager, true, true)
    {
      _navigationManager = navigationManager;
      _exhibitorService = exhibitorService;
      _meetupService = meetupService;
      _menuService = menuService;
      _offlineSyncManager = offlineSyncManager;

      // At construction the count is still 0, so the label is the meetup text followed by " (0)";
      // only GetNumberOfPendingMeetings rebuilds it with the real count.
      MeetupLabel = AppResource.Home_Meetup + string.Format(" ({0})", NoOfPendingMeetings);

      // Each of these navigation commands calls NavigateTo with no argument, so every tap pushes a
      // brand-new instance of the page type.
      ExhibitorCommand = new Command(() => NavigateTo<ExhibitorPage>());

      ProgramCommand = new Command(() => NavigateTo<SeminarPage>());

      SpeakerCommand = new Command(() => NavigateTo<SpeakerPage>());

      FloorPlanCommand = new Command(() => NavigateTo<Views.FloorPlan.FloorPlan>());

      InfoPageCommand = new Command(() => NavigateTo<Views.EventInfo.EventInfoPage>());

      BusinessCardCommand = new Command(() => NavigateTo<BusinessCardQrCodePage>());

      StreamCommand = new Command(() => NavigateTo<StreamPage>());

      EBadgeCommand = new Command(() => NavigateTo<MyEBadgePage>());

      NotificationsCommand = new Command(() => NavigateTo<Views.PushNotification.PushNotificationPage>());

      // The sponsor commands look up the exhibitor at a fixed stand code; when the service returns
      // null the tap does nothing and no page is pushed.
      Sponsor1Command = new Command(async () =>
      {
        var exhibitor = await _exhibitorService.GetExhibitorForStand("D5");
        if (exhibitor != null)
        {
          await _navigationManager.Navigation.PushAsync(new ExhibitorDetailsPage(exhibitor, true));
        }
      });

      Sponsor2Command = new Command(async () =>
      {
        var exhibitor = await _exhibitorService.GetExhibitorForStand("G7");
        if (exhibitor != null)
        {
          await _navigationManager.Navigation.PushAsync(new ExhibitorDetailsPage(exhibitor, true));
        }
      });

      // Passing a ready-built ExhibitorPage(true) makes NavigateTo push that instance instead of
      // calling new T(); the MeetTheBuyer tile reaches the same page through Params = { true }.
      ExhibitorMeetupCommand = new Command(() => NavigateTo<ExhibitorPage>(new ExhibitorPage(true)));

      // Pushes the change-event page directly; the Task returned by PushAsync is not awaited here.
      ChangeEventContextCommand = new Command(() => _navigationManager.Navigation.PushAsync(new ChangeEventPage()));

      // Three star-sized rows split the available height evenly, one third each.
      Rows = new RowDefinitionCollection
      {
        new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
        new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
        new RowDefinition {Height = new GridLength(1, GridUnitType.Star)}
      };
    }

    public RowDefinitionCollection Rows { get; set; }

    /// <summary>
    /// The setter raises a change notification, so the bound view only picks up a new menu when a
    /// whole new list is assigned.
    /// </summary>
    public List<HomePageMenuEntry> HomePageMenuEntries
    {
      get
      {
        return _homePageMenuEntries;
      }
      set
      {
        _homePageMenuEntries = value;
        OnPropertyChanged( "HomePageMenuEntries");
      }
    }

    public ICommand HomePageCommand { get; }
    public ICommand ExhibitorCommand { get; }
    public ICommand ProgramCommand { get; }
    public ICommand SpeakerCommand { get; }
    public ICommand FloorPlanCommand { get; }
    public ICommand InfoPageCommand { get; }
    public ICommand BusinessCardCommand { get; }
    public ICommand StreamCommand { get; }
    public ICommand ExhibitorMeetupCommand { get; }
    public ICommand NotificationsCommand { get; }
    public ICommand EBadgeCommand { get; }
    public ICommand Sponsor1Command { get; }
    public ICommand Sponsor2Command { get; }
    public ICommand ChangeEventContextCommand { get; }

    /// <summary>
    /// Runs only when the connectivity plugin reports a connection; IsInitialized is set before the
    /// sync is awaited. Offline, nothing is synced and IsInitialized is left as it was.
    /// </summary>
    public async Task SyncMenuItems()
    {
      if (CrossConnectivity.Current.IsConnected)
      {
        IsInitialized = true;

        await _offlineSyncManager.SyncEntities(_menuService);
      }
    }

    public async Task BuildHomePage()
    {
      // The stored items are copied into a new list; an empty result falls back to the built-in
      // grid, and any non-empty result takes the database path.
      var homePageMenuItems = new List<MenuItemDTO>(await _menuService.GetDbMenuItems());

      if (!homePageMenuItems.Any())
      {
        BuildDefaultHomePage();
      }
      else
      {
        //Build Menu dynamic
        BuildHomePageFromDatabase(homePageMenuItems);
      }
    }

    /// <summary>
    /// Only items with both a row and a column become tiles; database order is kept. If no stored
    /// item has both, the page gets an empty list rather than the default grid, because
    /// BuildHomePage only checks whether anything was stored.
    /// </summary>
    private void BuildHomePageFromDatabase(List<MenuItemDTO> menuItems)
    {
      List<HomePageMenuEntry> homePageMenuEntries = new List<HomePageMenuEntry>();
      foreach (var menuItem in menuItems)
      {
        // Home page menu item only
        if (menuItem.HomePagePositionRow.HasValue && menuItem.HomePagePositionColumn.HasValue)
        {
          HomePageMenuItemViewModel homePageMenuItemViewModel = BuildHomePageMenuItemViewModel(menuItem);
          homePageMenuEntries.Add(new HomePageMenuEntry(homePageMenuItemViewModel));
        }
      }
      HomePageMenuEntries = homePageMenuEntries;
    }

    private HomePageMenuItemViewModel BuildHomePageMenuItemViewModel(MenuItemDTO menuItem)
    {
      // Database positions are 1-based and grid positions are 0-based: stored row 1, column 2
      // becomes Row 0, Column 1. Reading .Value is valid because the caller already checked
      // HasValue on both.
      HomePageMenuItemViewModel item = new HomePageMenuItemViewModel(_navigationManager)
      {
        Row = menuItem.HomePagePositionRow.Value - 1,
        Column = menuItem.HomePagePositionColumn.Value - 1
      };
      // A TypeId that matches no case reaches default, and the tile keeps its position but gets no
      // page, icon or label.
      switch ((MenuItemType)menuItem.TypeId)
      {
        case MenuItemType.Exhibitor:
          {
            item.PageToOpen = typeof(ExhibitorPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.exhibitor.png");
            item.Label = AppResource.Home_ExhibitorsList;
            break;
          }

        case MenuItemType.Programme:
          {
            item.PageToOpen = typeof(SeminarPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.programme.png");
            item.Label = AppResource.Home_Program;
            break;
          }

        case MenuItemType.Speaker:
          {
            item.PageToOpen = typeof(SpeakerPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.speaker.png");
            item.Label = AppResource.Home_Speakers;
            break;
          }

        case MenuItemType.EventInfo:
          {
            item.PageToOpen = typeof(EventInfoPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.info.png");
            item.Label = AppResource.Home_EventInfo;
            break;
          }

        case MenuItemType.EventPlanner:
          {
            item.PageToOpen = typeof(EventPlannerTabbedPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.event-planner.png");
            item.Label = AppResource.Menu_Favourite;
            break;
          }

        case MenuItemType.Meetup:
          {
            item.PageToOpen = typeof(MeetupPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.meetup.png");
            // Takes whatever MeetupLabel holds at build time; GetNumberOfPendingMeetings later
            // finds this tile by its MeetupPage type and overwrites the label.
            item.Label = MeetupLabel;
            break;
          }

        case MenuItemType.PushNotification:
          {
            item.PageToOpen = typeof(Views.PushNotification.PushNotificationPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.notification.png");
            item.Label = AppResource.Home_Notifications;
            break;
          }

        case MenuItemType.FloorPlan:
          {
            item.PageToOpen = typeof(Views.FloorPlan.FloorPlan); 
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.floorplan.png");
            item.Label = AppResource.Home_FloorPlan;
            break;
          }

        // Opens the same page type as the Exhibitor tile and differs only in the single true
        // argument in Params.
        case MenuItemType.MeetTheBuyer:
          {
            item.PageToOpen = typeof(ExhibitorPage);
            item.Params = new object[] { true };
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.meet-buyer.png");
            item.Label = AppResource.Home_MeetTheBuyer;
            break;
          }

        case MenuItemType.Community:
          {
            item.PageToOpen = typeof(Views.Community.CommunityPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.bubbleSpeech.png");
            item.Label = AppResource.Home_Community;
            break;
          }

        case MenuItemType.BusinessCard:
          {
            item.PageToOpen = typeof(BusinessCardQrCodePage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.qrCode.png");
            item.Label = AppResource.Home_BusinessCard;
            break;
          }

        case MenuItemType.ContentCollect:
          {
            item.PageToOpen = typeof(Views.ContentCollect.ContentCollect);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.scan.png");
            item.Label = AppResource.Menu_ContentCollect;
            break;
          }

        case MenuItemType.Attendees:
          {
            item.PageToOpen = typeof(Views.Attendees.AttendeesPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.attendees.png");
            item.Label = AppResource.Home_Attendees;
            break;
          }

        case MenuItemType.EBadge:
          {
            item.PageToOpen = typeof(MyEBadgePage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.eBadge.png");
            item.Label = AppResource.Home_MyEBadge;
            break;
          }

        case MenuItemType.Poll:
          {
            item.PageToOpen = typeof(Views.Poll.PollPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.poll.png");
            item.Label = AppResource.Home_Poll;
            break;
          }

        case MenuItemType.Sponsor:
          {
            // Opens the custom page with no Params set.
            item.PageToOpen = typeof(Views.CustomPage.CustomPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.sponsor-white.png");
            item.Label = AppResource.Home_Sponsor;
            break;
          }

        case MenuItemType.ExhibitorOffer:
          {
            item.PageToOpen = typeof(EventOffersPage);
            item.Icon = ImageSource.FromResource("RenreLia.Images.HomePage.exhibitor-offer.png");
            item.Label = AppResource.Home_ExhibitorOffer;
            break;
          }
        default:
          break;
      }

      return item;
    }

    /// <summary>
    /// Fixed fallback layout of eight tiles in two columns and four rows: programme and exhibitors,
    /// speakers and floor plan, event info and notifications, then planner and meetup in row 3.
    /// </summary>
    private void BuildDefaultHomePage()
    {
      #region Applying HomeMenu Item to Home Content

      var homePageMenuEntries = new List<HomePageMenuEntry>();

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        PageToOpen = typeof(SeminarPage),
        Row = 0,
        Column = 0,
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.programme.png"),
        Label = AppResource.Home_Program
      }));

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        PageToOpen = typeof(SpeakerPage),
        Row = 1,
        Column = 0,
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.speaker.png"),
        Label = AppResource.Home_Speakers

      }));

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        PageToOpen = typeof(ExhibitorPage),
        Row = 0,
        Column = 1,
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.exhibitor.png"),
        Label = AppResource.Home_ExhibitorsList
      }));

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        Row = 1,
        Column = 1,
        PageToOpen = typeof(Views.FloorPlan.FloorPlan),
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.floorplan.png"),
        Label = AppResource.Home_FloorPlan
      }));

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        Row = 2,
        Column = 0,
        PageToOpen = typeof(EventInfoPage),
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.info.png"),
        Label = AppResource.Home_EventInfo
      }));

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        Row = 2,
        Column = 1,
        PageToOpen = typeof(Views.PushNotification.PushNotificationPage),
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.notification.png"),
        Label = AppResource.Home_Notifications
      }));

      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        PageToOpen = typeof(EventPlannerTabbedPage),
        Row = 3,
        Column = 0,
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.event-planner.png"),
        Label = AppResource.Menu_Favourite
      }));

      // The meetup tile is the one GetNumberOfPendingMeetings looks for, and its label starts from
      // the current MeetupLabel.
      homePageMenuEntries.Add(new HomePageMenuEntry(new HomePageMenuItemViewModel(_navigationManager)
      {
        PageToOpen = typeof(MeetupPage),
        Row = 3,
        Column = 1,
        Icon = ImageSource.FromResource("RenreLia.Images.HomePage.meetup.png"),
        Label = MeetupLabel
      }));


      // Assigned once after all eight tiles are added, so the view gets a single notification.
      HomePageMenuEntries = homePageMenuEntries;
      #endregion
    }

    /// <summary>
    /// Setting this raises its own notification only; MeetupLabel and the tiles are not recomputed
    /// from it.
    /// </summary>
    public int NoOfPendingMeetings
    {
      get
      {
        return _noOfPendingMeetings;
      }
      set
      {
        _noOfPendingMeetings = value;
        OnPropertyChanged("NoOfPendingMeetings");
      }
    }

    public string MeetupLabel { get; set; }

    /// <summary>
    /// Declared async void so the command lambdas can call it directly. When no page is passed, a
    /// new T is created through the parameterless constructor that the new() constraint guarantees.
    /// </summary>
    private async void NavigateTo<T>(T page = null) where T : Page, new()
    {
      if (page is null)
        await _navigationManager.Navigation.PushAsync(new T());
      else
        await _navigationManager.Navigation.PushAsync(page);
    }

    /// <summary>
    /// Needs HomePageMenuEntries to be non-null, and every entry's BindingContext must be a
    /// HomePageMenuItemViewModel for the lookup below to work. With no tile opening MeetupPage, the
    /// method returns without calling the meetup service.
    /// </summary>
    public async Task GetNumberOfPendingMeetings()
    {
      var entry = HomePageMenuEntries.FirstOrDefault(x => (x.BindingContext as HomePageMenuItemViewModel).PageToOpen == typeof(MeetupPage));
      if (entry != null)
      {
        // Writing the field and then the property keeps them equal and still raises
        // NoOfPendingMeetings' change notification.
        _noOfPendingMeetings = await _meetupService.GetNoOfPendingMeetings();
        NoOfPendingMeetings = _noOfPendingMeetings;
        // With 3 pending meetings the label becomes the meetup text followed by " (3)", and the
        // tile gets the same string.
        MeetupLabel = AppResource.Home_Meetup + string.Format(" ({0})", this.NoOfPendingMeetings);

        var meetupItem = entry.BindingContext as HomePageMenuItemViewModel;
        meetupItem.Label = MeetupLabel;
        // The star badge appears only for a count above zero; at zero it is set back to null, so a
        // stale badge is removed.
        meetupItem.LittleIcon = _noOfPendingMeetings > 0 ? ImageSource.FromResource("RenreLia.Images.star.png") : null;
        OnPropertyChanged("Label");
        OnPropertyChanged("LittleIcon");

        // Only when the main page is a MasterPage is the side-menu entry for MeetupPage updated
        // too; any other main page skips this step.
        if (_navigationManager.MainPage is MasterPage)
        {
          MasterPageItem item = (_navigationManager.MainPage as MasterPage)?.MenuPage.MenuViewModel.MasterPageItems?.FirstOrDefault(y => y.TargetType == typeof(MeetupPage));
          if (item != null)
          {
            // For a count n above zero the side-menu label becomes the Global_New text followed by
            // " (n)", for example " (2)" for two meetings; at zero it is set to an empty string.
            if (NoOfPendingMeetings > 0)
            {
              item.Label = AppResource.Global_New + string.Format(" ({0})", NoOfPendingMeetings);
            }
            else
            {
              item.Label = String.Empty;
            }
            OnPropertyChanged("Label");
          }
        }
      }
    }
  }
}
