/*
 * Starts the Silverlight application and shows MainPage as its root visual, passing it the startup
 * path.
 */
#pragma warning disable 108
namespace CheckMultiTimeSL {
	public class App : global::System.Windows.Application {
		private bool _contentLoaded;
		public App() {
			this.Startup += Application_Startup;
			this.InitializeComponent();
		}
		private void Application_Startup(object sender, global::System.Windows.StartupEventArgs e) {
			// An empty path makes MainPage keep its built-in default file path.
			var path = "";
			if (e.InitParams.Count > 0 && e.InitParams.ContainsKey("path")) {
				path = e.InitParams["path"];
			}
			this.RootVisual = new MainPage(path);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void InitializeComponent() {
			if (this._contentLoaded) {
				return;
			}
			this._contentLoaded = true;
			global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/CheckMultiTimeSL;component/App.xaml", global::System.UriKind.Relative));
		}
	}
}
#pragma warning restore 108
