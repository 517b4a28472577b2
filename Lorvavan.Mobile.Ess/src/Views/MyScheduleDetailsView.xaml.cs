using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Backend;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XF = Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Views
{
	/// <summary>
	/// Details view of <see cref="DataModels.ErpLite.ScheduleModel"/>
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyScheduleDetailsView : AuthenticatedContentPage, IEssUserPage
	{
		private const string PunchTimestampLabelStyleKey = "PunchTimestampLabelStyle";
		private const string PunchTimeFormat = "{0:H:mm}";

		/// <summary>
		/// Instantiate Ess <see cref="MyScheduleDetailsView"/>
		/// </summary>
		public MyScheduleDetailsView() : this(Guid.Empty)
		{
		}

		private readonly Guid scheduleGuid;
		private readonly MyScheduleDetailsViewModel viewModel;

		/// <summary>
		/// Instantiate Ess <see cref="MyScheduleDetailsView"/> for the schedule to show
		/// </summary>
		public MyScheduleDetailsView(Guid scheduleGuid)
		{
			InitializeComponent();
			this.scheduleGuid = scheduleGuid;
			viewModel = BindingContext as MyScheduleDetailsViewModel;
			breaksListView.ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)CreateBreakTemplate().CreateContent() });
		}

		protected override void OnAppearing()
		{
			viewModel.LoadedCommand.ExecuteAsync(scheduleGuid);
		}

		protected override void OnDisappearing()
		{
			viewModel.UnloadedCommand.Execute(null);
		}

		/// <summary>
		/// Gets or sets Ess ViewModel object
		/// </summary>
		public MyScheduleDetailsViewModel EssViewModel
		{
			// Null when the binding context is not a MyScheduleDetailsViewModel.
			get => BindingContext as MyScheduleDetailsViewModel;
			set => BindingContext = value;
		}

		#region IEssPage implementation

		/// <summary>
		/// Initializes the view
		/// </summary>
		/// <param name="backend">ERP Lite Backend</param>
		/// <param name="userCode">Current user code</param>
		/// <param name="pop">Handling OnAppearing or OnDisappearing should not initialize again</param>
		/// <returns>Awaitable</returns>
		public Task InitializeAsync(object backend, string userCode, bool pop = false)
		{
			// Nothing to load here; the view model supplied through EssViewModel provides the
			// data.
			return Task.CompletedTask;
		}

		#endregion IEssPage implementation

		#region Break template

		/// <summary>
		/// Creates the template of a break row with its punch buttons and times
		/// </summary>
		/// <returns>Data template bound to an <see cref="ObservableBreak"/></returns>
		private DataTemplate CreateBreakTemplate()
		{
			return new DataTemplate(() =>
			{
				// Four equal columns: start button, end button, start time, end time.
				var grid = new Grid { ColumnSpacing = 0d };
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var startBreakButton = new PunchActionButton();
				Grid.SetColumn(startBreakButton, 0);
				startBreakButton.SetValue(PunchActionButton.TextProperty, StringResources.Tlm_StartBreakButtonText);
				startBreakButton.EnabledImage = "start_break.png";
				startBreakButton.SetValue(PunchActionButton.DisabledImageProperty, "disabled_break.png");
				// The row's BindingContext is the break itself, so the command is taken from the
				// page's view model through a source binding to the page.
				startBreakButton.SetBinding(PunchActionButton.CommandProperty, new Binding("BindingContext.BreakStartCommand", source: this));
				// Passes the row's ObservableBreak as the parameter, so one page command serves
				// every break row.
				startBreakButton.SetBinding(PunchActionButton.CommandParameterProperty, new Binding("."));
				grid.Children.Add(startBreakButton);

				var endBreakButton = new PunchActionButton();
				Grid.SetColumn(endBreakButton, 1);
				endBreakButton.SetValue(PunchActionButton.TextProperty, StringResources.Tlm_EndBreakButtonText);
				endBreakButton.EnabledImage = "end_break.png";
				endBreakButton.SetValue(PunchActionButton.DisabledImageProperty, "disabled_break.png");
				endBreakButton.SetBinding(PunchActionButton.CommandProperty, new Binding("BindingContext.BreakEndCommand", source: this));
				endBreakButton.SetBinding(PunchActionButton.CommandParameterProperty, new Binding("."));
				grid.Children.Add(endBreakButton);

				var startTimeLabel = new Label();
				Grid.SetColumn(startTimeLabel, 2);
				// Looked up when each row is built, so the style must already be in the page or
				// application resources by then.
				startTimeLabel.Style = FindStyle(PunchTimestampLabelStyleKey);
				// A null start time shows a dash instead of an empty cell; otherwise it shows hour
				// and minute, e.g. 9:05 or 14:30.
				startTimeLabel.SetBinding(Label.TextProperty, new Binding(nameof(ObservableBreak.StartTime), stringFormat: PunchTimeFormat) { TargetNullValue = "-" });
				grid.Children.Add(startTimeLabel);

				var endTimeLabel = new Label();
				Grid.SetColumn(endTimeLabel, 3);
				endTimeLabel.Style = FindStyle(PunchTimestampLabelStyleKey);
				endTimeLabel.SetBinding(Label.TextProperty, new Binding(nameof(ObservableBreak.EndTime), stringFormat: PunchTimeFormat) { TargetNullValue = "-" });
				grid.Children.Add(endTimeLabel);

				return grid;
			});
		}

		/// <summary>
		/// Looks up a style in the page resources, then in the application resources
		/// </summary>
		/// <param name="key">Resource key</param>
		/// <returns>Found style</returns>
		private Style FindStyle(string key)
		{
			// Page resources take precedence over application resources for the same key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return (Style)value;

			var applicationResources = Application.Current?.Resources;
			if (applicationResources != null && applicationResources.TryGetValue(key, out value))
				return (Style)value;

			// Thrown when neither the page nor the application defines the key, matching what a
			// missing StaticResource does in XAML.
			throw new XamlParseException($"StaticResource not found for key {key}");
		}

		#endregion Break template
	}
}
