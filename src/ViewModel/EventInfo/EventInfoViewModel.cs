/*
 * Shows event information entries stored in the local database and refreshes them from the backend
 * when the device is online. InitViewModel loads EventInfos from the database and picks an
 * empty-state view. When connected, AfterInitViewModel syncs through the offline sync manager,
 * reloads through InitViewModel and records a tracking entry. RefreshCommand runs Refresh and then
 * clears IsRefreshing. EventInfos is replaced with a new collection rather than changed in place,
 * so property-changed notifications are raised by hand.
 */
using RenreLia.Interfaces;
using RenreLia.Model.EventInfo;
using RenreLia.Model.Tracking;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.ViewModel.EventInfo
{
	public class EventInfoViewModel : BaseViewModel
	{
		private readonly IEventInfoService _eventInfoService;
		private readonly IOfflineSyncManager _offlineSyncManager;
		private readonly ITrackingService _trackingService;
		private bool isRefreshing;
		private ContentView _emptyView;

		public ICommand RefreshCommand { get; }
		public ObservableCollection<EventInfoDTO> EventInfos { get; set; }

		/// <summary>
		/// Overridden constructor
		/// </summary>
		/// <param name="eventInfoService"></param>
		/// <param name="offlineSyncManager"></param>
		/// <param name="configurationService"></param>
		/// <param name="trackingService"></param>
		/// <param name="sessionManager"></param>
		public EventInfoViewModel(IEventInfoService eventInfoService, IOfflineSyncManager offlineSyncManager, IConfigurationService configurationService, ITrackingService trackingService, ISessionManager sessionManager) : base(configurationService, sessionManager, true, true)
		{
			_eventInfoService = eventInfoService;
			_offlineSyncManager = offlineSyncManager;
			_trackingService = trackingService;
			EventInfos = new ObservableCollection<EventInfoDTO>();
			RefreshCommand = new Command(async () => await ExecuteRefreshCommand());
		}

		/// <summary>
		/// Initializes the ViewModel from the local database without calling the sync api
		/// </summary>
		/// <returns>An async task</returns>
		protected override async Task InitViewModel()
		{
			List<EventInfoDTO> eventInfos = await this._eventInfoService.GetDbEventInfos();
			// The collection is replaced rather than refilled, so bound views only pick up the new
			// list through the explicit notification on the next line.
			EventInfos = new ObservableCollection<EventInfoDTO>(eventInfos);
			OnPropertyChanged("EventInfos");
			// An empty list shows the shared EmptyCollectionInfoView resource, and any entries set
			// the empty view to null.
			EmptyView = !EventInfos.Any() ? (ContentView)Application.Current.Resources["EmptyCollectionInfoView"] : null;
		}

		/// <summary>
		/// After initializaion:
		/// Synchronisation of the backend API and saving the tracking.
		/// </summary>
		/// <returns>An async task</returns>
		protected override async Task AfterInitViewModel()
		{
			if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
			{
				// Set before the sync starts and only on the online path, so offline this method
				// leaves IsInitialized unchanged.
				IsInitialized = true;
				await _offlineSyncManager.SyncEntities(_eventInfoService);
				// Reloads from the database so the list shows what the sync just stored.
				await InitViewModel();
				await _trackingService.SaveUserActivityTracking(ETrackingTypeDTO.UsefulInfo);
			}
		}

		/// <summary>
		/// Refreshes the ViewModel by calling await api
		/// </summary>
		public async Task Refresh()
		{
			if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
			{
				await _offlineSyncManager.SyncEntities(_eventInfoService);
				List<EventInfoDTO> eventInfos = await this._eventInfoService.GetDbEventInfos();
				EventInfos = new ObservableCollection<EventInfoDTO>(eventInfos);
				OnPropertyChanged("EventInfos");
			}

			// Runs offline too, so the empty view is checked again against the current list even
			// when no sync took place.
			EmptyView = !EventInfos.Any() ? (ContentView)Application.Current.Resources["EmptyCollectionInfoView"] : null;
		}

		public ContentView EmptyView
		{
			get { return _emptyView; }
			set
			{
				_emptyView = value;
				OnPropertyChanged("EmptyView");
			}
		}

		public bool IsRefreshing
		{
			get { return isRefreshing; }
			set
			{
				isRefreshing = value;
				OnPropertyChanged("IsRefreshing");
			}
		}

		private async Task ExecuteRefreshCommand()
		{
			await Refresh();
			// Cleared after Refresh finishes, including offline where nothing was fetched, so a
			// bound refreshing indicator stops.
			IsRefreshing = false;
		}
	}
}
